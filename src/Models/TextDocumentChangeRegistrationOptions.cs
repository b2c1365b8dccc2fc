/*
 * Text document registration options plus the sync kind, which is None (0) when unset.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record TextDocumentChangeRegistrationOptions : TextDocumentRegistrationOptions
{
    public TextDocumentSyncKind SyncKind { get; init; }
}
