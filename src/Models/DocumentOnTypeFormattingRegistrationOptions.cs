/*
 * Registration options with a first trigger character, an empty string by default.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record DocumentOnTypeFormattingRegistrationOptions : TextDocumentRegistrationOptions
{
    public string FirstTriggerCharacter { get; init; } = "";
}
