/*
 * Holds, as constants, the wire method names of several text document requests and notifications,
 * for use wherever a method string is needed.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol;

public static class TextDocumentNames
{
    public const string ColorPresentation = "textDocument/colorPresentation";
    public const string DidChange = "textDocument/didChange";
    public const string DocumentColor = "textDocument/documentColor";
    public const string SemanticTokensFull = "textDocument/semanticTokens/full";
    public const string SignatureHelp = "textDocument/signatureHelp";
}
