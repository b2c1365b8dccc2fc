/*
 * Notification that a text document opened, carrying the full document item.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("textDocument/didOpen")]
public record DidOpenTextDocumentParams : IRequest
{
    public TextDocumentItem TextDocument { get; init; } = null!;
}
