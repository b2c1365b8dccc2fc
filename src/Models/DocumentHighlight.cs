/*
 * A highlighted span of a document, given only by its range.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record DocumentHighlight
{
    public Range Range { get; init; } = null!;
}
