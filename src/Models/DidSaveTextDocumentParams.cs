/*
 * Notification that a text document was saved, naming it by its identifier.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("textDocument/didSave")]
public record DidSaveTextDocumentParams : IRequest
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;
}
