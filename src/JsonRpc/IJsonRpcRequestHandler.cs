/*
 * A MediatR handler that returns TResponse and can also be registered for JSON-RPC.
 */
using MediatR;

namespace OmniSharp.Extensions.JsonRpc;

public interface IJsonRpcRequestHandler<in TRequest, TResponse> : IRequestHandler<TRequest, TResponse>, IJsonRpcHandler
    where TRequest : IRequest<TResponse>
{
}
