/*
 * A request handler for ExecuteCommandParams of T that answers with a T.
 */
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Workspace;

public interface IExecuteCommandHandler<T> : IJsonRpcRequestHandler<ExecuteCommandParams<T>, T>
{
}
