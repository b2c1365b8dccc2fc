/*
 * Six Adapt overloads widen a partial result handler to the shape that takes the request, an
 * observer, the capability and a cancellation token. Three overloads are for observers of batches
 * and three for observers of single values, and each set accepts two, three or four arguments.
 * Shorter handlers are wrapped in a lambda that drops the arguments they do not take, while the
 * full shape is returned as it is. The compiler picks the overload from the handler's delegate
 * type, so every overload returns the four-argument form.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace OmniSharp.Extensions.LanguageServer.Protocol;

/// <summary>
/// Turns each shorter partial result handler shape, of batches or of single values, into the full
/// one, which also takes the capability and a cancellation token.
/// </summary>
public static class PartialAdapter<TCapability>
{
    /// <summary>
    /// Both the capability and the token are discarded, so this handler never sees cancellation.
    /// </summary>
    public static Action<TParams, IObserver<IEnumerable<TItem>>, TCapability, CancellationToken> Adapt<TParams, TItem>(
        Action<TParams, IObserver<IEnumerable<TItem>>> handler
    ) => (request, results, _, _) => handler(request, results);

    /// <summary>
    /// Only the capability is dropped; the cancellation token is passed through to the handler.
    /// </summary>
    public static Action<TParams, IObserver<IEnumerable<TItem>>, TCapability, CancellationToken> Adapt<TParams, TItem>(
        Action<TParams, IObserver<IEnumerable<TItem>>, CancellationToken> handler
    ) => (request, results, _, cancellationToken) => handler(request, results, cancellationToken);

    /// <summary>
    /// The handler already has the full shape, so the same delegate is returned with no wrapper.
    /// </summary>
    public static Action<TParams, IObserver<IEnumerable<TItem>>, TCapability, CancellationToken> Adapt<TParams, TItem>(
        Action<TParams, IObserver<IEnumerable<TItem>>, TCapability, CancellationToken> handler
    ) => handler;

    /// <summary>
    /// For single values: both the capability and the token are dropped, as in the batch overload.
    /// </summary>
    public static Action<TParams, IObserver<TItem>, TCapability, CancellationToken> Adapt<TParams, TItem>(Action<TParams, IObserver<TItem>> handler) =>
        (request, results, _, _) => handler(request, results);

    /// <summary>
    /// Drops only the capability and forwards the token.
    /// </summary>
    public static Action<TParams, IObserver<TItem>, TCapability, CancellationToken> Adapt<TParams, TItem>(
        Action<TParams, IObserver<TItem>, CancellationToken> handler
    ) => (request, results, _, cancellationToken) => handler(request, results, cancellationToken);

    /// <summary>
    /// Returns the same delegate unchanged.
    /// </summary>
    public static Action<TParams, IObserver<TItem>, TCapability, CancellationToken> Adapt<TParams, TItem>(
        Action<TParams, IObserver<TItem>, TCapability, CancellationToken> handler
    ) => handler;
}
