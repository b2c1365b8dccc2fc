/*
 * Adapts delegates to the language protocol's handler base classes. Each class keeps its delegates
 * in fields, and in Handle it adds the Capability that the base holds at that moment, so the
 * capability is read on every call rather than captured at construction. Classes with registration
 * options forward CreateRegistrationOptions to their options delegate, and the Capability variants
 * have no options. The partial-result classes pass the request's PartialResultToken and the
 * progress manager to PartialResultStream.Handle. They give it a push step that runs the delegate
 * with an observer, and a factory that turns the pushed values into the single response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Progress;

namespace OmniSharp.Extensions.LanguageServer.Protocol;

/// <summary>
/// Handlers made of delegates in their full shape: each calls its delegate with the params, the
/// capability it was given and the cancellation token, and computes its registration options with
/// its options delegate.
/// </summary>
public static class LanguageProtocolDelegatingHandlers
{
    /// <summary>
    /// A notification handler with registration options; its delegate returns a task, so Handle
    /// completes when that task does.
    /// </summary>
    public sealed class Notification<TParams, TRegistrationOptions, TCapability> : AbstractHandlers.Base<TRegistrationOptions, TCapability>,
        IJsonRpcNotificationHandler<TParams>
        where TParams : IRequest
    {
        private readonly Func<TParams, TCapability, CancellationToken, Task> _handler;
        private readonly RegistrationOptionsDelegate<TRegistrationOptions, TCapability> _registrationOptions;

        public Notification(
            Func<TParams, TCapability, CancellationToken, Task> handler, RegistrationOptionsDelegate<TRegistrationOptions, TCapability> registrationOptions
        )
        {
            _handler = handler;
            _registrationOptions = registrationOptions;
        }

        /// <summary>
        /// Capability is read from the base at call time, so a capability set after construction
        /// still reaches the delegate.
        /// </summary>
        public Task Handle(TParams request, CancellationToken cancellationToken) => _handler(request, Capability, cancellationToken);

        /// <summary>
        /// Passes both the handler's own capability and the full client capabilities, so the
        /// options can depend on either.
        /// </summary>
        protected override TRegistrationOptions CreateRegistrationOptions(TCapability capability, ClientCapabilities clientCapabilities) =>
            _registrationOptions(capability, clientCapabilities);
    }

    /// <summary>
    /// Like Notification, but derived from the base without registration options, so there is
    /// nothing to compute for registration.
    /// </summary>
    public sealed class NotificationCapability<TParams, TCapability> : AbstractHandlers.Base<TCapability>, IJsonRpcNotificationHandler<TParams>
        where TParams : IRequest
    {
        private readonly Func<TParams, TCapability, CancellationToken, Task> _handler;

        public NotificationCapability(Func<TParams, TCapability, CancellationToken, Task> handler) => _handler = handler;

        public Task Handle(TParams request, CancellationToken cancellationToken) => _handler(request, Capability, cancellationToken);
    }

    /// <summary>
    /// A request handler with registration options; the delegate's response task is returned as is,
    /// without awaiting, so its result or fault passes through unchanged.
    /// </summary>
    public sealed class Request<TParams, TResponse, TRegistrationOptions, TCapability>
        : AbstractHandlers.Request<TParams, TResponse, TRegistrationOptions, TCapability>
        where TParams : IRequest<TResponse>
    {
        private readonly Func<TParams, TCapability, CancellationToken, Task<TResponse>> _handler;
        private readonly RegistrationOptionsDelegate<TRegistrationOptions, TCapability> _registrationOptions;

        public Request(
            Func<TParams, TCapability, CancellationToken, Task<TResponse>> handler,
            RegistrationOptionsDelegate<TRegistrationOptions, TCapability> registrationOptions
        )
        {
            _handler = handler;
            _registrationOptions = registrationOptions;
        }

        public override Task<TResponse> Handle(TParams request, CancellationToken cancellationToken) => _handler(request, Capability, cancellationToken);

        protected override TRegistrationOptions CreateRegistrationOptions(TCapability capability, ClientCapabilities clientCapabilities) =>
            _registrationOptions(capability, clientCapabilities);
    }

    /// <summary>
    /// A request whose handler returns nothing; it is answered with <see cref="Unit"/>.
    /// </summary>
    public sealed class Request<TParams, TRegistrationOptions, TCapability> : AbstractHandlers.Request<TParams, Unit, TRegistrationOptions, TCapability>
        where TParams : IRequest<Unit>
    {
        /// <summary>
        /// Returns a plain Task, unlike the other Request class, so Handle below has to supply the
        /// response itself.
        /// </summary>
        private readonly Func<TParams, TCapability, CancellationToken, Task> _handler;
        private readonly RegistrationOptionsDelegate<TRegistrationOptions, TCapability> _registrationOptions;

        public Request(
            Func<TParams, TCapability, CancellationToken, Task> handler, RegistrationOptionsDelegate<TRegistrationOptions, TCapability> registrationOptions
        )
        {
            _handler = handler;
            _registrationOptions = registrationOptions;
        }

        /// <summary>
        /// Awaits the delegate before producing Unit.Value, so the answer goes out only after the
        /// work ends, and a fault from the delegate fails the request. The endpoint's Request turns
        /// a Unit result into a null JSON result.
        /// </summary>
        public override async Task<Unit> Handle(TParams request, CancellationToken cancellationToken)
        {
            await _handler(request, Capability, cancellationToken).ConfigureAwait(false);
            return Unit.Value;
        }

        protected override TRegistrationOptions CreateRegistrationOptions(TCapability capability, ClientCapabilities clientCapabilities) =>
            _registrationOptions(capability, clientCapabilities);
    }

    /// <summary>
    /// A request handler that carries a capability but no registration options.
    /// </summary>
    public sealed class RequestCapability<TParams, TResponse, TCapability> : AbstractHandlers.RequestCapability<TParams, TResponse, TCapability>
        where TParams : IRequest<TResponse>
    {
        private readonly Func<TParams, TCapability, CancellationToken, Task<TResponse>> _handler;

        public RequestCapability(Func<TParams, TCapability, CancellationToken, Task<TResponse>> handler) => _handler = handler;

        public override Task<TResponse> Handle(TParams request, CancellationToken cancellationToken) => _handler(request, Capability, cancellationToken);
    }

    /// <summary>
    /// Collects items in batches, with no capability and no registration options; it implements the
    /// JSON-RPC request interface directly instead of deriving from a handler base.
    /// </summary>
    public sealed class PartialResults<TParams, TResponse, TItem> : IJsonRpcRequestHandler<TParams, TResponse>
        where TParams : IPartialItemsRequest<TResponse, TItem>
    {
        /// <summary>
        /// Receives the params, an observer to push item batches into, and the token; it returns
        /// nothing, so results arrive only through the observer.
        /// </summary>
        private readonly Action<TParams, IObserver<IEnumerable<TItem>>, CancellationToken> _handler;
        private readonly IProgressManager _progressManager;
        /// <summary>
        /// Builds the single response from all the items pushed.
        /// </summary>
        private readonly Func<IEnumerable<TItem>, TResponse> _factory;

        public PartialResults(
            Action<TParams, IObserver<IEnumerable<TItem>>, CancellationToken> handler, IProgressManager progressManager,
            Func<IEnumerable<TItem>, TResponse> factory
        )
        {
            _handler = handler;
            _progressManager = progressManager;
            _factory = factory;
        }

        /// <summary>
        /// The token reaches the delegate only through the lambda, because the stream call takes
        /// none. The factory gets every batch flattened in push order: batches [a, b] and [c] give
        /// it the items a, b, c.
        /// </summary>
        public Task<TResponse> Handle(TParams request, CancellationToken cancellationToken) =>
            PartialResultStream.Handle<IEnumerable<TItem>, TResponse>(
                _progressManager, request.PartialResultToken, results => _handler(request, results, cancellationToken),
                batches => _factory(batches.SelectMany(batch => batch))
            );
    }

    /// <summary>
    /// The same batched streaming, with a capability and registration options. The base constructor
    /// takes the progress manager and the factory, so this class supplies only the push step and
    /// the options.
    /// </summary>
    public sealed class PartialResults<TParams, TResponse, TItem, TRegistrationOptions, TCapability>
        : AbstractHandlers.PartialResults<TParams, TResponse, TItem, TRegistrationOptions, TCapability>
        where TParams : IPartialItemsRequest<TResponse, TItem>
    {
        private readonly Action<TParams, IObserver<IEnumerable<TItem>>, TCapability, CancellationToken> _handler;
        private readonly RegistrationOptionsDelegate<TRegistrationOptions, TCapability> _registrationOptions;

        public PartialResults(
            Action<TParams, IObserver<IEnumerable<TItem>>, TCapability, CancellationToken> handler,
            RegistrationOptionsDelegate<TRegistrationOptions, TCapability> registrationOptions, IProgressManager progressManager,
            Func<IEnumerable<TItem>, TResponse> factory
        ) : base(progressManager, factory)
        {
            _handler = handler;
            _registrationOptions = registrationOptions;
        }

        /// <summary>
        /// Overrides the base's push step and adds the Capability held at call time to what the
        /// delegate receives.
        /// </summary>
        protected override void Handle(TParams request, IObserver<IEnumerable<TItem>> results, CancellationToken cancellationToken) =>
            _handler(request, results, Capability, cancellationToken);

        protected override TRegistrationOptions CreateRegistrationOptions(TCapability capability, ClientCapabilities clientCapabilities) =>
            _registrationOptions(capability, clientCapabilities);
    }

    /// <summary>
    /// Batched streaming with a capability but no registration options; otherwise it matches the
    /// class above.
    /// </summary>
    public sealed class PartialResultsCapability<TParams, TResponse, TItem, TCapability>
        : AbstractHandlers.PartialResultsCapability<TParams, TResponse, TItem, TCapability>
        where TParams : IPartialItemsRequest<TResponse, TItem>
    {
        private readonly Action<TParams, IObserver<IEnumerable<TItem>>, TCapability, CancellationToken> _handler;

        public PartialResultsCapability(
            Action<TParams, IObserver<IEnumerable<TItem>>, TCapability, CancellationToken> handler, IProgressManager progressManager,
            Func<IEnumerable<TItem>, TResponse> factory
        ) : base(progressManager, factory) => _handler = handler;

        protected override void Handle(TParams request, IObserver<IEnumerable<TItem>> results, CancellationToken cancellationToken) =>
            _handler(request, results, Capability, cancellationToken);
    }

    /// <summary>
    /// A request answered by single values that the handler pushes; collected, the last one
    /// answers.
    /// </summary>
    public sealed class PartialResult<TParams, TResponse, TItem, TRegistrationOptions, TCapability>
        : AbstractHandlers.Base<TRegistrationOptions, TCapability>, IJsonRpcRequestHandler<TParams, TResponse>
        where TParams : IPartialItemRequest<TResponse, TItem>
    {
        /// <summary>
        /// Pushes single items, not batches as the PartialResults classes do.
        /// </summary>
        private readonly Action<TParams, IObserver<TItem>, TCapability, CancellationToken> _handler;
        private readonly RegistrationOptionsDelegate<TRegistrationOptions, TCapability> _registrationOptions;
        private readonly IProgressManager _progressManager;
        /// <summary>
        /// Turns one pushed item into the response; only the last item is used.
        /// </summary>
        private readonly Func<TItem, TResponse> _factory;

        public PartialResult(
            Action<TParams, IObserver<TItem>, TCapability, CancellationToken> handler,
            RegistrationOptionsDelegate<TRegistrationOptions, TCapability> registrationOptions, IProgressManager progressManager,
            Func<TItem, TResponse> factory
        )
        {
            _handler = handler;
            _registrationOptions = registrationOptions;
            _progressManager = progressManager;
            _factory = factory;
        }

        /// <summary>
        /// Pushed values [x, y, z] give _factory(z). When nothing is pushed, the factory is not
        /// called and the response is the default of TResponse, which is null for reference types.
        /// </summary>
        public Task<TResponse> Handle(TParams request, CancellationToken cancellationToken) =>
            PartialResultStream.Handle<TItem, TResponse>(
                _progressManager, request.PartialResultToken, results => _handler(request, results, Capability, cancellationToken),
                values => values.Count > 0 ? _factory(values[^1]) : default!
            );

        protected override TRegistrationOptions CreateRegistrationOptions(TCapability capability, ClientCapabilities clientCapabilities) =>
            _registrationOptions(capability, clientCapabilities);
    }

    /// <summary>
    /// A request answered with the value of its initial handler; when the request carries a partial
    /// result token, the values that the other handler pushes are streamed as $/progress. Without a
    /// token and an initial value, the last pushed value makes the answer.
    /// </summary>
    public sealed class PartialResultWithInitialValue<TParams, TResponse, TItem, TRegistrationOptions, TCapability>
        : AbstractHandlers.Base<TRegistrationOptions, TCapability>, IJsonRpcRequestHandler<TParams, TResponse>
        where TParams : IPartialItemRequest<TResponse, TItem>
    {
        /// <summary>
        /// Produces the answer when a partial result token is present, and also when no token is
        /// present and it returns non-null.
        /// </summary>
        private readonly Func<TParams, TCapability, CancellationToken, Task<TResponse>> _initialHandler;
        private readonly Action<TParams, IObserver<TItem>, TCapability, CancellationToken> _handler;
        private readonly RegistrationOptionsDelegate<TRegistrationOptions, TCapability> _registrationOptions;
        private readonly IProgressManager _progressManager;
        private readonly Func<TItem, TResponse> _factory;

        public PartialResultWithInitialValue(
            Func<TParams, TCapability, CancellationToken, Task<TResponse>> initialHandler,
            Action<TParams, IObserver<TItem>, TCapability, CancellationToken> handler,
            RegistrationOptionsDelegate<TRegistrationOptions, TCapability> registrationOptions, IProgressManager progressManager,
            Func<TItem, TResponse> factory
        )
        {
            _initialHandler = initialHandler;
            _handler = handler;
            _registrationOptions = registrationOptions;
            _progressManager = progressManager;
            _factory = factory;
        }

        public async Task<TResponse> Handle(TParams request, CancellationToken cancellationToken)
        {
            // The initial handler always runs first and to completion; the streaming handler
            // starts only after it, if at all.
            var initial = await _initialHandler(request, Capability, cancellationToken).ConfigureAwait(false);
            // With no token and a non-null initial value, the initial value is the answer and the
            // streaming handler never runs.
            if (request.PartialResultToken is null && initial is not null) return initial;
            // Reached when a token is present, or when there is none and the initial value is
            // null. Pushed values [x, y] give _factory(y), and none gives the default.
            var collected = await PartialResultStream.Handle<TItem, TResponse>(
                _progressManager, request.PartialResultToken, results => _handler(request, results, Capability, cancellationToken),
                values => values.Count > 0 ? _factory(values[^1]) : default!
            ).ConfigureAwait(false);
            // With a token, the collected value is discarded and the initial value answers, even
            // if it is null; without one, the value collected from the pushes answers.
            return request.PartialResultToken is null ? collected : initial;
        }

        protected override TRegistrationOptions CreateRegistrationOptions(TCapability capability, ClientCapabilities clientCapabilities) =>
            _registrationOptions(capability, clientCapabilities);
    }

    /// <summary>
    /// Passes batches of typed items on to an observer of their untyped form.
    /// </summary>
    public sealed class TypedPartialObserver<T, TResult> : IObserver<IEnumerable<T>>
    {
        private readonly IObserver<IEnumerable<TResult>> _results;
        private readonly Func<T, TResult> _factory;

        public TypedPartialObserver(IObserver<IEnumerable<TResult>> results, Func<T, TResult> factory)
        {
            _results = results;
            _factory = factory;
        }

        /// <summary>
        /// ToArray runs the factory once per item right away, so the downstream observer gets a
        /// materialized array rather than a lazy query that would convert again each time it is
        /// enumerated.
        /// </summary>
        public void OnNext(IEnumerable<T> value) => _results.OnNext(value.Select(_factory).ToArray());

        /// <summary>
        /// Errors and completion pass through untouched, so the downstream observer ends the same
        /// way the typed one does.
        /// </summary>
        public void OnError(Exception error) => _results.OnError(error);

        public void OnCompleted() => _results.OnCompleted();
    }
}
