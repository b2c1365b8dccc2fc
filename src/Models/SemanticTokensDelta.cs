/*
 * Edits to apply to earlier token data, with an optional new result id.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record SemanticTokensDelta
{
    public string? ResultId { get; init; }

    public Container<SemanticTokensEdit> Edits { get; init; } = new();
}
