/*
 * A request handler for ExecuteCommandParams that answers with MediatR's Unit, meaning no value.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Workspace;

public interface IExecuteCommandHandler : IJsonRpcRequestHandler<ExecuteCommandParams, Unit>
{
}
