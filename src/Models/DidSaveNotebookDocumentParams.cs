/*
 * Notification that a notebook was saved, naming it by its uri alone.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("notebookDocument/didSave")]
public record DidSaveNotebookDocumentParams : IRequest
{
    public NotebookDocumentIdentifier NotebookDocument { get; init; } = null!;
}
