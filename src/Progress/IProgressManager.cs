using System;
using System.Collections.Generic;
using System.Threading;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Progress;

public interface IProgressManager
{
    /// <summary>
    /// An observer whose values go to the other end as $/progress with the token.
    /// </summary>
    IObserver<T> For<T>(ProgressToken token);

    /// <summary>
    /// Sends the request with a fresh partial result token and follows its $/progress; when the
    /// response is empty and batches were streamed, the factory builds it from all of them.
    /// </summary>
    IRequestProgressObservable<IEnumerable<TItem>, TResponse> MonitorUntil<TResponse, TItem>(
        IPartialItemsRequest<TResponse, TItem> request, Func<IEnumerable<TItem>, TResponse> factory, CancellationToken cancellationToken = default
    );

    /// <summary>
    /// As above for single partial values; an empty response is built from the last one.
    /// </summary>
    IRequestProgressObservable<TItem, TResponse> MonitorUntil<TResponse, TItem>(
        IPartialItemRequest<TResponse, TItem> request, Func<TItem, TResponse> factory, CancellationToken cancellationToken = default
    );

    /// <summary>
    /// As above; a response that comes whole is also observed, as a value made by the reverse factory.
    /// </summary>
    IRequestProgressObservable<TItem, TResponse> MonitorUntil<TResponse, TItem>(
        IPartialItemRequest<TResponse, TItem> request, Func<TItem, TResponse> factory, Func<TResponse, TItem> reverseFactory,
        CancellationToken cancellationToken = default
    );
}
