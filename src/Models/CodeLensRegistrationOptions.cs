/*
 * Code lens registration options that add an optional ResolveProvider flag.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record CodeLensRegistrationOptions : TextDocumentRegistrationOptions
{
    public bool? ResolveProvider { get; init; }
}
