/*
 * One batch of token edits streamed as progress for a delta request.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record SemanticTokensDeltaPartialResult
{
    public Container<SemanticTokensEdit> Edits { get; init; } = new();
}
