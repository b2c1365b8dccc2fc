/*
 * Notification that a notebook closed, with the identifiers of its cell text documents, an empty
 * list by default.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("notebookDocument/didClose")]
public record DidCloseNotebookDocumentParams : IRequest
{
    public NotebookDocumentIdentifier NotebookDocument { get; init; } = null!;

    public Container<TextDocumentIdentifier> CellTextDocuments { get; init; } = new();
}
