/*
 * A notebook document's URI together with its version number.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record VersionedNotebookDocumentIdentifier
{
    public int Version { get; init; }

    public DocumentUri Uri { get; init; } = null!;
}
