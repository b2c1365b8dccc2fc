/*
 * A workspace-level server that adds nothing beyond IResponseRouter.
 */
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Server;

public interface IWorkspaceLanguageServer : IResponseRouter
{
}
