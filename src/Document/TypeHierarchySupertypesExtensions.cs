/*
 * Wires the "typeHierarchy/supertypes" request into the OmniSharp language server framework, for
 * both servers and clients. Two abstract bases give handler implementations a fixed Guid identity.
 * One base answers with a whole container. The other streams items through a progress manager and
 * folds them into a Container. The extension methods register delegates on a registry under that
 * same method name. The On overloads wrap a function that returns the full container, while the
 * Observe overloads build a partial-results handler through a factory that resolves
 * IProgressManager from the service provider. The Request methods let a client send the request
 * and watch partial results alongside the final response.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using OmniSharp.Extensions.JsonRpc;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;
using OmniSharp.Extensions.LanguageServer.Protocol.Progress;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using System.Collections.Generic;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document
{
    /// <summary>
    /// A base class that should be used for implementing <see cref="ITypeHierarchySupertypesHandler"/>.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class TypeHierarchySupertypesHandlerBase : AbstractHandlers.RequestCapability<TypeHierarchySupertypesParams, Container<TypeHierarchyItem>, TypeHierarchyCapability>, ITypeHierarchySupertypesHandler
    {
        /// <summary>
        /// Identity reported to the framework; assigned once in a constructor and exposed only
        /// through the explicit ICanBeIdentifiedHandler.Id.
        /// </summary>
        private readonly Guid _id;

        /// <summary>
        /// Lets a subclass supply its own identity, while the parameterless overload below draws a
        /// fresh random Guid for each instance.
        /// </summary>
        protected TypeHierarchySupertypesHandlerBase(Guid id)
        {
            _id = id;
        }

        protected TypeHierarchySupertypesHandlerBase() : this(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Explicit interface implementation, so the id is reachable only when the handler is
        /// viewed as ICanBeIdentifiedHandler, not as a public member of subclasses.
        /// </summary>
        Guid ICanBeIdentifiedHandler.Id => _id;
    }

    /// <summary>
    /// A base class that should be used for implementing <see cref="ITypeHierarchySupertypesHandler"/> with partial results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class TypeHierarchySupertypesPartialHandlerBase : AbstractHandlers.PartialResultsCapability<TypeHierarchySupertypesParams, Container<TypeHierarchyItem>, TypeHierarchyItem, TypeHierarchyCapability>, ITypeHierarchySupertypesHandler
    {
        private readonly Guid _id;

        /// <summary>
        /// The lambda handed to the base converts the collected TypeHierarchyItem sequence into the
        /// Container that becomes the response. The progress manager carries the partial batches.
        /// </summary>
        protected TypeHierarchySupertypesPartialHandlerBase(Guid id, IProgressManager progressManager) : base(progressManager, from => Container<TypeHierarchyItem>.From(from))
        {
            _id = id;
        }

        /// <summary>
        /// Delegates to the constructor above with a newly generated Guid, so subclasses that do
        /// not care about identity pass only the progress manager.
        /// </summary>
        protected TypeHierarchySupertypesPartialHandlerBase(IProgressManager progressManager) : this(Guid.NewGuid(), progressManager)
        {
        }

        Guid ICanBeIdentifiedHandler.Id => _id;
    }

    [ExcludeFromCodeCoverage]
    public static class TypeHierarchySupertypesExtensions
    {
        /// <summary>
        /// Simplest registration, where the delegate sees only the params. RequestHandler.For
        /// adapts it to a request handler, and the delegate may complete with a null container.
        /// </summary>
        public static ILanguageServerRegistry OnTypeHierarchySupertypes(this ILanguageServerRegistry registry, Func<TypeHierarchySupertypesParams, Task<Container<TypeHierarchyItem>?>> handler)
        {
            return registry.AddHandler(
                    "typeHierarchy/supertypes",
                    RequestHandler.For(handler)
                )
                ;
        }

        /// <summary>
        /// Same as the overload above, but the delegate also receives the request's cancellation
        /// token so long lookups can stop early.
        /// </summary>
        public static ILanguageServerRegistry OnTypeHierarchySupertypes(this ILanguageServerRegistry registry, Func<TypeHierarchySupertypesParams, CancellationToken, Task<Container<TypeHierarchyItem>?>> handler)
        {
            return registry.AddHandler(
                    "typeHierarchy/supertypes",
                    RequestHandler.For(handler)
                )
                ;
        }

        /// <summary>
        /// The delegate additionally receives the client's TypeHierarchyCapability. HandlerAdapter
        /// reshapes it for the capability-aware delegating handler, which supplies that capability
        /// at call time.
        /// </summary>
        public static ILanguageServerRegistry OnTypeHierarchySupertypes(this ILanguageServerRegistry registry, Func<TypeHierarchySupertypesParams, TypeHierarchyCapability, CancellationToken, Task<Container<TypeHierarchyItem>?>> handler)
        {
            return registry.AddHandler(
                    "typeHierarchy/supertypes",
                    new LanguageProtocolDelegatingHandlers.RequestCapability<TypeHierarchySupertypesParams, Container<TypeHierarchyItem>, TypeHierarchyCapability>(
                        HandlerAdapter<TypeHierarchyCapability>.Adapt(handler)
                    )
                )
                ;
        }

        /// <summary>
        /// Streaming registration. JsonRpcHandlerFactory defers building the handler until a
        /// service provider is available, so IProgressManager can be taken from it. Each sequence
        /// the delegate pushes to the observer is one batch of partial results.
        /// </summary>
        public static ILanguageServerRegistry ObserveTypeHierarchySupertypes(this ILanguageServerRegistry registry, Action<TypeHierarchySupertypesParams, IObserver<IEnumerable<TypeHierarchyItem>?>> handler)
        {
            return registry
                   .AddHandler(
                        "typeHierarchy/supertypes",
                        new JsonRpcHandlerFactory(
                            services => new LanguageProtocolDelegatingHandlers.PartialResults<TypeHierarchySupertypesParams, Container<TypeHierarchyItem>, TypeHierarchyItem>(
                                PartialAdapter.Adapt<TypeHierarchySupertypesParams, TypeHierarchyItem>(handler),
                                services.GetService<IProgressManager>(),
                                from => Container<TypeHierarchyItem>.From(from)
                            )
                        )
                    )
                ;
        }

        /// <summary>
        /// Same streaming registration as above, with the request's cancellation token passed
        /// through to the delegate.
        /// </summary>
        public static ILanguageServerRegistry ObserveTypeHierarchySupertypes(this ILanguageServerRegistry registry, Action<TypeHierarchySupertypesParams, IObserver<IEnumerable<TypeHierarchyItem>?>, CancellationToken> handler)
        {
            return registry
                   .AddHandler(
                        "typeHierarchy/supertypes",
                        new JsonRpcHandlerFactory(
                            services => new LanguageProtocolDelegatingHandlers.PartialResults<TypeHierarchySupertypesParams, Container<TypeHierarchyItem>, TypeHierarchyItem>(
                                PartialAdapter.Adapt<TypeHierarchySupertypesParams, TypeHierarchyItem>(handler),
                                services.GetService<IProgressManager>(),
                                from => Container<TypeHierarchyItem>.From(from)
                            )
                        )
                    )
                ;
        }

        /// <summary>
        /// Capability-aware streaming variant, which uses PartialResultsCapability and the
        /// capability-specific PartialAdapter so the delegate also gets TypeHierarchyCapability.
        /// </summary>
        public static ILanguageServerRegistry ObserveTypeHierarchySupertypes(this ILanguageServerRegistry registry, Action<TypeHierarchySupertypesParams, IObserver<IEnumerable<TypeHierarchyItem>?>, TypeHierarchyCapability, CancellationToken> handler)
        {
            return registry
                   .AddHandler(
                        "typeHierarchy/supertypes",
                        new JsonRpcHandlerFactory(
                            services => new LanguageProtocolDelegatingHandlers.PartialResultsCapability<TypeHierarchySupertypesParams, Container<TypeHierarchyItem>, TypeHierarchyItem, TypeHierarchyCapability>(
                                PartialAdapter<TypeHierarchyCapability>.Adapt(handler),
                                services.GetService<IProgressManager>(),
                                from => Container<TypeHierarchyItem>.From(from)
                            )
                        )
                    )
                ;
        }

        /// <summary>
        /// Request the typeHierarchySupertypes new instead of the monitoring it using your own token
        /// </summary>
        public static IRequestProgressObservable<IEnumerable<TypeHierarchyItem>?, Container<TypeHierarchyItem>?> RequestTypeHierarchySupertypes(this ITextDocumentLanguageClient mediator, TypeHierarchySupertypesParams request, CancellationToken cancellationToken = default)
        {
            // MonitorUntil issues the request and returns an observable of partial item batches.
            // The lambda turns the items into the Container used as the final result.
            return mediator.ProgressManager.MonitorUntil(request, from => Container<TypeHierarchyItem>.From(from), cancellationToken);
        }

        /// <summary>
        /// Request the typeHierarchySupertypes new instead of the monitoring it using your own token
        /// </summary>
        public static IRequestProgressObservable<IEnumerable<TypeHierarchyItem>?, Container<TypeHierarchyItem>?> RequestTypeHierarchySupertypes(this ILanguageClient mediator, TypeHierarchySupertypesParams request, CancellationToken cancellationToken = default)
        {
            // Same as the text-document client overload, reached through the general
            // ILanguageClient and its progress manager.
            return mediator.ProgressManager.MonitorUntil(request, from => Container<TypeHierarchyItem>.From(from), cancellationToken);
        }
    }
}
