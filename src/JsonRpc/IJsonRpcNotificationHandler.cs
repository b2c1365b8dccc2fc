/*
 * A MediatR handler with no response that can also be registered for JSON-RPC.
 */
using MediatR;

namespace OmniSharp.Extensions.JsonRpc;

public interface IJsonRpcNotificationHandler<in TNotification> : IRequestHandler<TNotification>, IJsonRpcHandler
    where TNotification : IRequest
{
}
