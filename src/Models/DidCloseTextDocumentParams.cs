/*
 * Notification that a text document was closed, naming it by its identifier.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("textDocument/didClose")]
public record DidCloseTextDocumentParams : IRequest
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;
}
