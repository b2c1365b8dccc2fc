/*
 * Turns delegates into request handlers. The overload without a token wraps its delegate in one
 * that ignores the token and forwards to the other overload. That overload's Delegating instance
 * returns whatever task the delegate gives, so the response and any fault come straight from the
 * caller's code.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;

namespace OmniSharp.Extensions.JsonRpc;

public static class RequestHandler
{
    public static IJsonRpcRequestHandler<TParams, TResponse> For<TParams, TResponse>(Func<TParams, Task<TResponse>> handler)
        where TParams : IRequest<TResponse> => For<TParams, TResponse>((request, _) => handler(request));

    public static IJsonRpcRequestHandler<TParams, TResponse> For<TParams, TResponse>(Func<TParams, CancellationToken, Task<TResponse>> handler)
        where TParams : IRequest<TResponse> => new Delegating<TParams, TResponse>(handler);

    private class Delegating<TParams, TResponse> : IJsonRpcRequestHandler<TParams, TResponse> where TParams : IRequest<TResponse>
    {
        private readonly Func<TParams, CancellationToken, Task<TResponse>> _handler;

        public Delegating(Func<TParams, CancellationToken, Task<TResponse>> handler) => _handler = handler;

        public Task<TResponse> Handle(TParams request, CancellationToken cancellationToken) => _handler(request, cancellationToken);
    }
}
