/*
 * An opened document's URI, language id, version number and full text.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record TextDocumentItem
{
    public DocumentUri Uri { get; init; } = null!;

    public string LanguageId { get; init; } = null!;

    public int Version { get; init; }

    public string Text { get; init; } = null!;
}
