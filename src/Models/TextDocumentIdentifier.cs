/*
 * Names a text document by its URI; VersionedTextDocumentIdentifier extends it.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record TextDocumentIdentifier
{
    public DocumentUri Uri { get; init; } = null!;
}
