/*
 * Notification of created files; Files defaults to an empty container.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("workspace/didCreateFiles")]
public record DidCreateFileParams : IRequest
{
    public Container<FileCreate> Files { get; init; } = new();
}
