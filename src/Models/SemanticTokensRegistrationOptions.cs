/*
 * Text document registration options plus the token legend, which is empty by default.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record SemanticTokensRegistrationOptions : TextDocumentRegistrationOptions
{
    public SemanticTokensLegend Legend { get; init; } = new();
}
