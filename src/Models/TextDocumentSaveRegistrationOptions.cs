namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record TextDocumentSaveRegistrationOptions : TextDocumentRegistrationOptions
{
    public bool? IncludeText { get; init; }
}
