/*
 * The names of token types and modifiers, both starting as empty containers.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record SemanticTokensLegend
{
    public Container<string> TokenTypes { get; init; } = new();

    public Container<string> TokenModifiers { get; init; } = new();
}
