/*
 * Completion registration options that add an optional ResolveProvider flag to
 * TextDocumentRegistrationOptions.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record CompletionRegistrationOptions : TextDocumentRegistrationOptions
{
    public bool? ResolveProvider { get; init; }
}
