/*
 * Parameters of the will-create-files request, listing the files; the answer is a workspace edit.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("workspace/willCreateFiles")]
public record WillCreateFileParams : IRequest<WorkspaceEdit>
{
    public Container<FileCreate> Files { get; init; } = new();
}
