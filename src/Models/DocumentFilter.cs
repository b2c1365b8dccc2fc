/*
 * Document filter with a language, a scheme and a pattern, all optional.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record DocumentFilter
{
    public string? Language { get; init; }

    public string? Scheme { get; init; }

    public string? Pattern { get; init; }
}
