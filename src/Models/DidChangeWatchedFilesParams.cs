/*
 * Notification that lists file events; the list is empty, not null, when unset.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("workspace/didChangeWatchedFiles")]
public record DidChangeWatchedFilesParams : IRequest
{
    public Container<FileEvent> Changes { get; init; } = new();
}
