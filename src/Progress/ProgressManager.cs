/*
 * Tracks the partial results of outgoing requests and sends the partial results of incoming ones,
 * both as $/progress notifications through the response router. Monitor gives each request a fresh
 * GUID token, registers a callback under it in _monitors, and sends the request at once. Incoming
 * $/progress values must be passed to OnProgress, so the callback can deserialize them, record
 * them and replay them to subscribers. When the response arrives, the token is removed, and an
 * empty response is rebuilt from the values received, so the caller gets one answer whether the
 * other end streamed or not. For<T> is the sending side.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Progress;

public class ProgressManager : IProgressManager
{
    private readonly IResponseRouter _router;
    /// <summary>
    /// Maps the token of each request still in flight to its callback. Monitor adds the entry, and
    /// the entry is removed once the response or a failure arrives. It is a ConcurrentDictionary,
    /// so lookups in OnProgress can run while entries are added and removed.
    /// </summary>
    private readonly ConcurrentDictionary<ProgressToken, Action<JToken>> _monitors = new();

    public ProgressManager(IResponseRouter router) => _router = router;

    /// <summary>
    /// Each OnNext is serialized with the shared serializer and sent at once as a notification
    /// carrying the token. Errors and completion send nothing, so the other end learns of the end
    /// only from the response.
    /// </summary>
    public IObserver<T> For<T>(ProgressToken token) =>
        Observer.Create<T>(
            value => _router.SendNotification(new ProgressParams { Token = token, Value = JToken.FromObject(value!, Serializer.Instance) }),
            _ => { },
            () => { }
        );

    /// <summary>
    /// Hands a $/progress value to the request that its token belongs to.
    /// </summary>
    public void OnProgress(ProgressParams progress)
    {
        // Values for a token that has no entry, either unknown or already finished, are dropped
        // without error.
        if (_monitors.TryGetValue(progress.Token, out var monitor)) monitor(progress.Value);
    }

    /// <summary>
    /// Batches are kept as they arrive and flattened in order for the factory: batches [a, b] and
    /// [c] followed by a null response give factory(a, b, c).
    /// </summary>
    public IRequestProgressObservable<IEnumerable<TItem>, TResponse> MonitorUntil<TResponse, TItem>(
        IPartialItemsRequest<TResponse, TItem> request, Func<IEnumerable<TItem>, TResponse> factory, CancellationToken cancellationToken = default
    ) => Monitor<IPartialItemsRequest<TResponse, TItem>, IEnumerable<TItem>, TResponse>(
        request, values => factory(values.SelectMany(value => value)), null, cancellationToken
    );

    /// <summary>
    /// Only the last partial value counts here: values v1 then v2 followed by a null response give
    /// factory(v2). The build runs only when at least one value came, so the index is never out of
    /// range.
    /// </summary>
    public IRequestProgressObservable<TItem, TResponse> MonitorUntil<TResponse, TItem>(
        IPartialItemRequest<TResponse, TItem> request, Func<TItem, TResponse> factory, CancellationToken cancellationToken = default
    ) => Monitor<IPartialItemRequest<TResponse, TItem>, TItem, TResponse>(request, values => factory(values[^1]), null, cancellationToken);

    /// <summary>
    /// Same as above, plus reverseFactory, which turns a whole response into one value when nothing
    /// was streamed, so subscribers see a value either way.
    /// </summary>
    public IRequestProgressObservable<TItem, TResponse> MonitorUntil<TResponse, TItem>(
        IPartialItemRequest<TResponse, TItem> request, Func<TItem, TResponse> factory, Func<TResponse, TItem> reverseFactory,
        CancellationToken cancellationToken = default
    ) => Monitor<IPartialItemRequest<TResponse, TItem>, TItem, TResponse>(request, values => factory(values[^1]), reverseFactory, cancellationToken);

    private RequestProgressObservable<TValue, TResponse> Monitor<TRequest, TValue, TResponse>(
        TRequest request, Func<IList<TValue>, TResponse> build, Func<TResponse, TValue>? reverse, CancellationToken cancellationToken
    ) where TRequest : IRequest<TResponse>, IPartialResultParams
    {
        // A new GUID string for each call means two requests in flight never share an entry in
        // _monitors.
        var token = new ProgressToken(Guid.NewGuid().ToString());
        // The caller's request object is changed in place, and any token it already held is
        // replaced.
        request.PartialResultToken = token;
        // A ReplaySubject keeps every value, so an observer that subscribes late, even after
        // completion, still sees all of them.
        var values = new ReplaySubject<TValue>();
        // A separate list that build reads when the response is empty.
        var received = new List<TValue>();
        // The callback is registered before Respond sends the request, so an early $/progress for
        // this token is not missed.
        _monitors[token] = json =>
        {
            // Each value is deserialized with the same serializer used for sending, and recorded
            // before subscribers are told.
            var value = json.ToObject<TValue>(Serializer.Instance)!;
            received.Add(value);
            values.OnNext(value);
        };
        // Respond() is called here rather than deferred, so the request is sent now, whether or
        // not anyone subscribes or awaits.
        return new RequestProgressObservable<TValue, TResponse>(values, Respond());

        async Task<TResponse> Respond()
        {
            try
            {
                var response = await _router.SendRequest(request, cancellationToken).ConfigureAwait(false);
                // Once the entry is removed, any later $/progress for this token is ignored by
                // OnProgress.
                _monitors.TryRemove(token, out _);
                // A null response with values received is rebuilt from them, and a null response
                // with none stays null. When nothing was streamed, a non-null response and a
                // reverse factory emit one value.
                if (response is null && received.Count > 0) response = build(received);
                else if (received.Count == 0 && response is not null && reverse is not null) values.OnNext(reverse(response));
                // Completion is signaled after any rebuilt or reverse value, and subscribers'
                // completion handlers run before the returned task finishes.
                values.OnCompleted();
                return response;
            }
            catch (Exception e)
            {
                // On failure or cancellation the entry is also removed, and subscribers get the
                // same exception through OnError. The rethrow then fails the awaited task with
                // that exception.
                _monitors.TryRemove(token, out _);
                values.OnError(e);
                throw;
            }
        }
    }

    /// <summary>
    /// Pairs the replayed values with the response task: subscribing reads the values, and awaiting
    /// the object awaits the response.
    /// </summary>
    private class RequestProgressObservable<TItem, TResponse> : IRequestProgressObservable<TItem, TResponse>
    {
        private readonly IObservable<TItem> _values;
        private readonly Task<TResponse> _response;

        public RequestProgressObservable(IObservable<TItem> values, Task<TResponse> response)
        {
            _values = values;
            _response = response;
        }

        /// <summary>
        /// Subscriptions go straight to the ReplaySubject, so each observer gets every value so
        /// far, then the rest.
        /// </summary>
        public IDisposable Subscribe(IObserver<TItem> observer) => _values.Subscribe(observer);

        /// <summary>
        /// Makes the object awaitable: await gives the response or rethrows the request's
        /// exception.
        /// </summary>
        public TaskAwaiter<TResponse> GetAwaiter() => _response.GetAwaiter();
    }
}
