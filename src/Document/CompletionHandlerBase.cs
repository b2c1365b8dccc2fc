/*
 * Provides abstract bases for handlers that both answer completion requests and resolve single
 * completion items. The non-generic bases hold a handler id and expose it only through
 * ICanBeIdentifiedHandler, and they leave item resolution abstract. The generic bases seal those
 * entry points and route them to typed methods, so subclasses work with CompletionList<T> and
 * CompletionItem<T>. The partial-result variant streams items through an observer instead of
 * returning a list. It hands CompletionList.From to its base as the factory for the result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Progress;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document
{
    [ExcludeFromCodeCoverage]
    public abstract class CompletionHandlerBase : AbstractHandlers.Request<
        CompletionParams,
        CompletionList,
        CompletionRegistrationOptions,
        CompletionCapability
    >, ICompletionHandler, ICompletionResolveHandler
    {
        /// <summary>
        /// Set once in a constructor and never changed afterwards, so the id is fixed for the
        /// lifetime of the handler.
        /// </summary>
        private readonly Guid _id;

        protected CompletionHandlerBase(Guid id)
        {
            _id = id;
        }

        /// <summary>
        /// Every instance created through this constructor gets its own new Guid, so two handlers
        /// built this way never share an id.
        /// </summary>
        protected CompletionHandlerBase() : this(Guid.NewGuid())
        {
        }

        /// <summary>
        /// This is an explicit interface implementation, so the id is visible only when the handler
        /// is seen as ICanBeIdentifiedHandler.
        /// </summary>
        Guid ICanBeIdentifiedHandler.Id => _id;

        /// <summary>
        /// Resolves a single item, for example to fill in details for an item the client selected;
        /// each concrete subclass must supply this.
        /// </summary>
        public abstract Task<CompletionItem> Handle(CompletionItem request, CancellationToken cancellationToken);
    }

    [ExcludeFromCodeCoverage]
    public abstract class CompletionHandlerBase<T> : CompletionHandlerBase
        where T : class, IHandlerIdentity
    {
        protected CompletionHandlerBase(Guid id) : base(id)
        {
        }

        protected CompletionHandlerBase() : this(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Sealed, so subclasses cannot override the untyped entry point; they implement
        /// HandleParams, and the awaited CompletionList&lt;T&gt; is returned as a CompletionList.
        /// </summary>
        public sealed override async Task<CompletionList> Handle(
            CompletionParams request,
            CancellationToken cancellationToken
        ) => await HandleParams(request, cancellationToken).ConfigureAwait(false);

        protected abstract Task<CompletionList<T>> HandleParams(
            CompletionParams request,
            CancellationToken cancellationToken
        );

        /// <summary>
        /// The untyped item is cast to CompletionItem&lt;T&gt; before it reaches HandleResolve, and
        /// the typed result is returned as a plain CompletionItem.
        /// </summary>
        public sealed override async Task<CompletionItem> Handle(
            CompletionItem request,
            CancellationToken cancellationToken
        ) => await HandleResolve((CompletionItem<T>)request, cancellationToken).ConfigureAwait(false);

        protected abstract Task<CompletionItem<T>> HandleResolve(CompletionItem<T> request, CancellationToken cancellationToken);
    }

    [ExcludeFromCodeCoverage]
    public abstract class CompletionPartialHandlerBase
        : AbstractHandlers.PartialResultsWithInitialValue<
            CompletionParams,
            CompletionList,
            CompletionItem,
            CompletionRegistrationOptions,
            CompletionCapability
        >, ICompletionHandler, ICompletionResolveHandler
    {
        private readonly Guid _id;

        /// <summary>
        /// The base receives the progress manager used to report partial results, plus
        /// CompletionList.From as the factory for the CompletionList value.
        /// </summary>
        protected CompletionPartialHandlerBase(
            Guid id,
            IProgressManager progressManager
        ) : base(
            progressManager,
            CompletionList.From
        )
        {
            _id = id;
        }

        protected CompletionPartialHandlerBase(IProgressManager progressManager) : this(Guid.NewGuid(), progressManager)
        {
        }

        Guid ICanBeIdentifiedHandler.Id => _id;

        public abstract Task<CompletionItem> Handle(CompletionItem request, CancellationToken cancellationToken);
    }

    [ExcludeFromCodeCoverage]
    public abstract class CompletionPartialHandlerBase<T> : CompletionPartialHandlerBase
        where T : class, IHandlerIdentity
    {
        protected CompletionPartialHandlerBase(
            Guid id,
            IProgressManager progressManager
        ) : base(id, progressManager)
        {
        }

        protected CompletionPartialHandlerBase(IProgressManager progressManager) : this(Guid.NewGuid(), progressManager)
        {
        }

        /// <summary>
        /// Wraps the untyped observer in a TypedPartialObserver. That wrapper converts each
        /// CompletionItem&lt;T&gt; batch with CompletionItem.From&lt;T&gt; before passing it on, so
        /// subclasses only ever report typed items.
        /// </summary>
        protected sealed override void Handle(
            CompletionParams request,
            IObserver<IEnumerable<CompletionItem>> results,
            CancellationToken cancellationToken
        ) => Handle(request, new LanguageProtocolDelegatingHandlers.TypedPartialObserver<CompletionItem<T>, CompletionItem>(results, CompletionItem.From<T>), cancellationToken);

        protected abstract void Handle(
            CompletionParams request,
            IObserver<IEnumerable<CompletionItem<T>>> results,
            CancellationToken cancellationToken
        );

        /// <summary>
        /// Mirrors the generic non-partial base: the item is cast to CompletionItem&lt;T&gt; and
        /// resolution is delegated to HandleResolve.
        /// </summary>
        public sealed override async Task<CompletionItem> Handle(
            CompletionItem request,
            CancellationToken cancellationToken
        ) => await HandleResolve((CompletionItem<T>)request, cancellationToken).ConfigureAwait(false);

        protected abstract Task<CompletionItem<T>> HandleResolve(CompletionItem<T> request,
            CancellationToken cancellationToken);
    }
}
