/*
 * Every overload returns a function of request, capability and token, so the delegating handlers
 * call a single shape whatever the caller registered. An input that already has that shape is
 * returned unchanged. The other overloads drop the arguments their handler does not take. A
 * synchronous action runs to the end inside the returned function before it returns an already
 * completed task, so an exception from the action is thrown by the call itself rather than through
 * a faulted task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OmniSharp.Extensions.LanguageServer.Protocol;

/// <summary>
/// Turns each shorter handler shape into the full one, which also takes the capability and a
/// cancellation token.
/// </summary>
public static class HandlerAdapter<TCapability>
{
    public static Func<TParams, TCapability, CancellationToken, Task> Adapt<TParams>(Action<TParams> handler) =>
        (request, _, _) =>
        {
            handler(request);
            return Task.CompletedTask;
        };

    /// <summary>
    /// The capability and token are discarded, so this handler cannot see cancellation.
    /// </summary>
    public static Func<TParams, TCapability, CancellationToken, Task> Adapt<TParams>(Func<TParams, Task> handler) =>
        (request, _, _) => handler(request);

    public static Func<TParams, TCapability, CancellationToken, Task> Adapt<TParams>(Action<TParams, CancellationToken> handler) =>
        (request, _, cancellationToken) =>
        {
            // The token is passed on, but cancellation is only seen if the action checks it while
            // running.
            handler(request, cancellationToken);
            return Task.CompletedTask;
        };

    public static Func<TParams, TCapability, CancellationToken, Task> Adapt<TParams>(Func<TParams, CancellationToken, Task> handler) =>
        (request, _, cancellationToken) => handler(request, cancellationToken);

    public static Func<TParams, TCapability, CancellationToken, Task> Adapt<TParams>(Action<TParams, TCapability, CancellationToken> handler) =>
        (request, capability, cancellationToken) =>
        {
            handler(request, capability, cancellationToken);
            return Task.CompletedTask;
        };

    /// <summary>
    /// This input already has the full shape, so it is returned as is.
    /// </summary>
    public static Func<TParams, TCapability, CancellationToken, Task> Adapt<TParams>(Func<TParams, TCapability, CancellationToken, Task> handler) =>
        handler;

    /// <summary>
    /// The response variants keep TResponse; only the capability and token are dropped.
    /// </summary>
    public static Func<TParams, TCapability, CancellationToken, Task<TResponse>> Adapt<TParams, TResponse>(Func<TParams, Task<TResponse>> handler) =>
        (request, _, _) => handler(request);

    public static Func<TParams, TCapability, CancellationToken, Task<TResponse>> Adapt<TParams, TResponse>(Func<TParams, CancellationToken, Task<TResponse>> handler) =>
        (request, _, cancellationToken) => handler(request, cancellationToken);

    /// <summary>
    /// This input already has the full shape with a response, so it is returned unchanged.
    /// </summary>
    public static Func<TParams, TCapability, CancellationToken, Task<TResponse>> Adapt<TParams, TResponse>(
        Func<TParams, TCapability, CancellationToken, Task<TResponse>> handler
    ) => handler;
}
