namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// A change to a document: the new text of the range, or of the whole document when no range is given.
/// </summary>
public record TextDocumentContentChangeEvent
{
    public Range? Range { get; init; }

    public string Text { get; init; } = null!;
}
