/*
 * One batch of token data streamed as progress; the tokens constructor shares their Data array.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record SemanticTokensPartialResult
{
    public SemanticTokensPartialResult()
    {
    }

    public SemanticTokensPartialResult(SemanticTokens tokens) => Data = tokens.Data;

    public int[] Data { get; init; } = [];
}
