/*
 * Notification that a notebook changed, naming the notebook with its version and giving the change
 * event.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("notebookDocument/didChange")]
public record DidChangeNotebookDocumentParams : IRequest
{
    public VersionedNotebookDocumentIdentifier NotebookDocument { get; init; } = null!;

    public NotebookDocumentChangeEvent Change { get; init; } = null!;
}
