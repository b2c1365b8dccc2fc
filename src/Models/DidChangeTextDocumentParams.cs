/*
 * Notification of text changes to a versioned document; ContentChanges is an empty container, not
 * null, when none are given.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method(TextDocumentNames.DidChange)]
public record DidChangeTextDocumentParams : IRequest
{
    public VersionedTextDocumentIdentifier TextDocument { get; init; } = null!;

    public Container<TextDocumentContentChangeEvent> ContentChanges { get; init; } = new();
}
