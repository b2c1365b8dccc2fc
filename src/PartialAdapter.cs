using System;
using System.Collections.Generic;
using System.Threading;

namespace OmniSharp.Extensions.LanguageServer.Protocol;

/// <summary>
/// Turns a partial result handler without a cancellation token into one that takes it.
/// </summary>
public static class PartialAdapter
{
    public static Action<TParams, IObserver<IEnumerable<TItem>>, CancellationToken> Adapt<TParams, TItem>(Action<TParams, IObserver<IEnumerable<TItem>>> handler) =>
        (request, results, _) => handler(request, results);

    public static Action<TParams, IObserver<IEnumerable<TItem>>, CancellationToken> Adapt<TParams, TItem>(
        Action<TParams, IObserver<IEnumerable<TItem>>, CancellationToken> handler
    ) => handler;
}
