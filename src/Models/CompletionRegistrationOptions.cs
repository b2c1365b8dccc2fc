namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record CompletionRegistrationOptions : TextDocumentRegistrationOptions
{
    public Container<string>? TriggerCharacters { get; init; }

    public bool? ResolveProvider { get; init; }
}
