/*
 * Why a document is being saved, numbered 1 to 3.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public enum TextDocumentSaveReason
{
    Manual = 1,
    AfterDelay = 2,
    FocusOut = 3
}
