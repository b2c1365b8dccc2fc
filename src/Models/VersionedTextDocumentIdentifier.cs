/*
 * A text document identifier that also carries the document's version.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record VersionedTextDocumentIdentifier : TextDocumentIdentifier
{
    public int Version { get; init; }
}
