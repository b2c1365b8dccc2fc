namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record SignatureHelpRegistrationOptions : TextDocumentRegistrationOptions
{
    public Container<string>? TriggerCharacters { get; init; }
}
