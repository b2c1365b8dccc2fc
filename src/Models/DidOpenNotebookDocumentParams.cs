/*
 * Notification that a notebook opened, carrying the whole notebook and its cell text documents.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("notebookDocument/didOpen")]
public record DidOpenNotebookDocumentParams : IRequest
{
    public NotebookDocument NotebookDocument { get; init; } = null!;

    public Container<TextDocumentItem> CellTextDocuments { get; init; } = new();
}
