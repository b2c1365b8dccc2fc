/*
 * Turns plain delegates into notification handlers. Each For overload reshapes its delegate to
 * take params and a cancellation token, then passes it to the last overload. That overload wraps
 * it in Delegating, whose Handle just calls the stored delegate. Overloads whose delegate takes no
 * token ignore the one Handle is given.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;

namespace OmniSharp.Extensions.JsonRpc;

public static class NotificationHandler
{
    public static IJsonRpcNotificationHandler<TParams> For<TParams>(Action<TParams> handler) where TParams : IRequest =>
        For<TParams>((request, _) => handler(request));

    public static IJsonRpcNotificationHandler<TParams> For<TParams>(Func<TParams, Task> handler) where TParams : IRequest =>
        For<TParams>((request, _) => handler(request));

    /// <summary>
    /// A synchronous handler runs to its end inside Handle, so the task it returns is already
    /// complete.
    /// </summary>
    public static IJsonRpcNotificationHandler<TParams> For<TParams>(Action<TParams, CancellationToken> handler) where TParams : IRequest =>
        For<TParams>(
            (request, cancellationToken) =>
            {
                handler(request, cancellationToken);
                return Task.CompletedTask;
            }
        );

    public static IJsonRpcNotificationHandler<TParams> For<TParams>(Func<TParams, CancellationToken, Task> handler) where TParams : IRequest =>
        new Delegating<TParams>(handler);

    private class Delegating<TParams> : IJsonRpcNotificationHandler<TParams> where TParams : IRequest
    {
        private readonly Func<TParams, CancellationToken, Task> _handler;

        public Delegating(Func<TParams, CancellationToken, Task> handler) => _handler = handler;

        public Task Handle(TParams request, CancellationToken cancellationToken) => _handler(request, cancellationToken);
    }
}
