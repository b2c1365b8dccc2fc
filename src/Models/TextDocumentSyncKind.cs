/*
 * How document changes are synced: not at all, as whole text, or as incremental edits.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public enum TextDocumentSyncKind
{
    None = 0,
    Full = 1,
    Incremental = 2
}
