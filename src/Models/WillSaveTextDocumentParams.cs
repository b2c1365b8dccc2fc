/*
 * The will-save request, naming the document and why it is being saved; it has no result value.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("textDocument/willSave")]
public record WillSaveTextDocumentParams : IRequest
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;

    public TextDocumentSaveReason Reason { get; init; }
}
