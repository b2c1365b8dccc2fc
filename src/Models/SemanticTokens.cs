/*
 * Semantic token data with an optional result id. It can be built from a partial result, and then
 * it shares that result's Data array rather than copying it.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record SemanticTokens
{
    public SemanticTokens()
    {
    }

    public SemanticTokens(SemanticTokensPartialResult partial) => Data = partial.Data;

    public string? ResultId { get; init; }

    public int[] Data { get; init; } = [];

    public static SemanticTokens From(SemanticTokensPartialResult partial) => new(partial);
}
