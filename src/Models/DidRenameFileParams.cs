/*
 * Notification of renamed files, each given as an old and new uri pair.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("workspace/didRenameFiles")]
public record DidRenameFileParams : IRequest
{
    public Container<FileRename> Files { get; init; } = new();
}
