/*
 * Parameters of the will-rename-files request, listing each rename; the answer may be a null edit.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("workspace/willRenameFiles")]
public record WillRenameFileParams : IRequest<WorkspaceEdit?>
{
    public Container<FileRename> Files { get; init; } = new();
}
