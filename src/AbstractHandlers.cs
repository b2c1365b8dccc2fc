/*
 * Abstract bases for handler classes. Each one stores the capability it receives through the
 * explicit ICapability.SetCapability. The registration variants send the explicit
 * IRegistration.GetRegistrationOptions to a protected CreateRegistrationOptions that subclasses
 * write. The partial-result bases fix the public Handle: it runs a subclass's observer-based
 * Handle through PartialResultStream and uses a factory to flatten the batches into one response.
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
/// The bases of the handler classes: each keeps the capability that the client's capabilities
/// hold for it, and those with registration options compute them.
/// </summary>
public static class AbstractHandlers
{
    public abstract class Base<TCapability> : ICapability<TCapability>
    {
        /// <summary>
        /// This holds default! until SetCapability runs, so reading it earlier gives the type's
        /// default, which is null for reference types.
        /// </summary>
        protected TCapability Capability { get; private set; } = default!;

        /// <summary>
        /// The interface method is implemented explicitly, and the setter is private, so the value
        /// can only be set through ICapability.
        /// </summary>
        void ICapability<TCapability>.SetCapability(TCapability capability) => Capability = capability;
    }

    public abstract class Base<TRegistrationOptions, TCapability> : Base<TCapability>, IRegistration<TRegistrationOptions, TCapability>
    {
        protected abstract TRegistrationOptions CreateRegistrationOptions(TCapability capability, ClientCapabilities clientCapabilities);

        /// <summary>
        /// The options are passed through unchanged from the subclass's CreateRegistrationOptions.
        /// </summary>
        TRegistrationOptions IRegistration<TRegistrationOptions, TCapability>.GetRegistrationOptions(TCapability capability, ClientCapabilities clientCapabilities) =>
            CreateRegistrationOptions(capability, clientCapabilities);
    }

    /// <summary>
    /// This base is for request handlers that have registration options; subclasses write Handle
    /// and CreateRegistrationOptions.
    /// </summary>
    public abstract class Request<TParams, TResponse, TRegistrationOptions, TCapability> : Base<TRegistrationOptions, TCapability>,
        IJsonRpcRequestHandler<TParams, TResponse>
        where TParams : IRequest<TResponse>
    {
        public abstract Task<TResponse> Handle(TParams request, CancellationToken cancellationToken);
    }

    /// <summary>
    /// This is the same request base without registration options; it keeps only the capability.
    /// </summary>
    public abstract class RequestCapability<TParams, TResponse, TCapability> : Base<TCapability>, IJsonRpcRequestHandler<TParams, TResponse>
        where TParams : IRequest<TResponse>
    {
        public abstract Task<TResponse> Handle(TParams request, CancellationToken cancellationToken);
    }

    /// <summary>
    /// This class derives from PartialResultsCapability rather than Base with registration options,
    /// so it repeats the CreateRegistrationOptions forwarding itself.
    /// </summary>
    public abstract class PartialResults<TParams, TResponse, TItem, TRegistrationOptions, TCapability>
        : PartialResultsCapability<TParams, TResponse, TItem, TCapability>, IRegistration<TRegistrationOptions, TCapability>
        where TParams : IPartialItemsRequest<TResponse, TItem>
    {
        protected PartialResults(IProgressManager progressManager, Func<IEnumerable<TItem>, TResponse> factory) : base(progressManager, factory)
        {
        }

        protected abstract TRegistrationOptions CreateRegistrationOptions(TCapability capability, ClientCapabilities clientCapabilities);

        TRegistrationOptions IRegistration<TRegistrationOptions, TCapability>.GetRegistrationOptions(TCapability capability, ClientCapabilities clientCapabilities) =>
            CreateRegistrationOptions(capability, clientCapabilities);
    }

    /// <summary>
    /// This class adds no behaviour; its constructor only passes the progress manager and factory
    /// on.
    /// </summary>
    public abstract class PartialResultsWithInitialValue<TParams, TResponse, TItem, TRegistrationOptions, TCapability>
        : PartialResults<TParams, TResponse, TItem, TRegistrationOptions, TCapability>
        where TParams : IPartialItemsRequest<TResponse, TItem>
    {
        protected PartialResultsWithInitialValue(IProgressManager progressManager, Func<IEnumerable<TItem>, TResponse> factory)
            : base(progressManager, factory)
        {
        }
    }

    /// <summary>
    /// A request answered by batches of items that the handler pushes: streamed as $/progress when
    /// the request carries a token, else made into one response.
    /// </summary>
    public abstract class PartialResultsCapability<TParams, TResponse, TItem, TCapability> : Base<TCapability>, IJsonRpcRequestHandler<TParams, TResponse>
        where TParams : IPartialItemsRequest<TResponse, TItem>
    {
        /// <summary>
        /// The progress manager is handed to PartialResultStream on every request.
        /// </summary>
        private readonly IProgressManager _progressManager;
        /// <summary>
        /// The factory builds the final response from all the pushed items, after they are
        /// flattened.
        /// </summary>
        private readonly Func<IEnumerable<TItem>, TResponse> _factory;

        protected PartialResultsCapability(IProgressManager progressManager, Func<IEnumerable<TItem>, TResponse> factory)
        {
            _progressManager = progressManager;
            _factory = factory;
        }

        /// <summary>
        /// The second lambda flattens the batches in order: batches [a, b] and [c] reach the
        /// factory as [a, b, c]. The first lambda gives the subclass's Handle the observer that
        /// PartialResultStream supplies.
        /// </summary>
        public Task<TResponse> Handle(TParams request, CancellationToken cancellationToken) =>
            PartialResultStream.Handle<IEnumerable<TItem>, TResponse>(
                _progressManager, request.PartialResultToken, results => Handle(request, results, cancellationToken),
                batches => _factory(batches.SelectMany(batch => batch))
            );

        /// <summary>
        /// This is the overload subclasses write: it pushes batches of items into results and
        /// receives the caller's cancellation token.
        /// </summary>
        protected abstract void Handle(TParams request, IObserver<IEnumerable<TItem>> results, CancellationToken cancellationToken);
    }
}
