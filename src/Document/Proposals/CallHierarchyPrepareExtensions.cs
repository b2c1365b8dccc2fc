using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Models.Proposals;
using OmniSharp.Extensions.LanguageServer.Protocol.Progress;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;
using LanguageProtocolDelegatingHandlers =
    OmniSharp.Extensions.LanguageServer.Protocol.LanguageProtocolDelegatingHandlers;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document.Proposals
{
    /// <summary>
    /// Redundant default arguments are kept on purpose so every overload reads the same way.
    /// </summary>
    [SuppressMessage("ReSharper", "RedundantArgumentDefaultValue")]
    [ExcludeFromCodeCoverage]
    [Obsolete("Proposed for the next version of the language server. May not work with all clients.  May be removed or changed in the future.")]
    public static class CallHierarchyPrepareExtensions
    {
        /// <summary>
        /// Registers a handler that returns the full result in one Task and takes no
        /// CancellationToken.
        /// </summary>
        public static ILanguageServerRegistry OnCallHierarchyPrepare(
            this ILanguageServerRegistry registry,
            Func<CallHierarchyPrepareParams, Task<Container<CallHierarchyItem>>> handler,
            CallHierarchyRegistrationOptions registrationOptions
        )
        {
            // A null registrationOptions is replaced with default options, so the handler is
            // always registered with a non-null options object.
            registrationOptions ??= new CallHierarchyRegistrationOptions();
            // Every overload registers under "textDocument/prepareCallHierarchy"; registering more
            // than one of them targets the same method name.
            return registry.AddHandler(
                "textDocument/prepareCallHierarchy",
                new LanguageProtocolDelegatingHandlers.RequestRegistration<
                    CallHierarchyPrepareParams, Container<CallHierarchyItem>,
                    CallHierarchyRegistrationOptions>(handler, registrationOptions)
            );
        }

        /// <summary>
        /// Same as the overload above, but the handler receives the request's CancellationToken.
        /// </summary>
        public static ILanguageServerRegistry OnCallHierarchyPrepare(
            this ILanguageServerRegistry registry,
            Func<CallHierarchyPrepareParams, CancellationToken, Task<Container<CallHierarchyItem>>> handler,
            CallHierarchyRegistrationOptions registrationOptions
        )
        {
            registrationOptions ??= new CallHierarchyRegistrationOptions();
            return registry.AddHandler(
                "textDocument/prepareCallHierarchy",
                new LanguageProtocolDelegatingHandlers.RequestRegistration<
                    CallHierarchyPrepareParams, Container<CallHierarchyItem>,
                    CallHierarchyRegistrationOptions>(handler, registrationOptions)
            );
        }

        /// <summary>
        /// A request to result a `CallHierarchyItem` in a document at a given position.
        /// Can be used as an input to an incoming or outgoing call hierarchy.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <param name="registrationOptions"></param>
        /// <returns></returns>
        public static ILanguageServerRegistry OnCallHierarchyPrepare(
            this ILanguageServerRegistry registry,
            Action<CallHierarchyPrepareParams, IObserver<IEnumerable<CallHierarchyItem>>, CancellationToken> handler,
            CallHierarchyRegistrationOptions registrationOptions
        )
        {
            registrationOptions ??= new CallHierarchyRegistrationOptions();
            // Partial-result handlers are built through a factory so the IProgressManager is
            // resolved from the service provider when the handler is created, not when this method
            // runs.
            return registry.AddHandler(
                "textDocument/prepareCallHierarchy",
                new JsonRpcHandlerFactory(
                    services => new LanguageProtocolDelegatingHandlers.PartialResults<
                        CallHierarchyPrepareParams, Container<CallHierarchyItem>, CallHierarchyItem,
                        CallHierarchyRegistrationOptions>(
                        handler,
                        registrationOptions,
                        services.GetService<IProgressManager>(),
                        values => new Container<CallHierarchyItem>(values)
                    )
                )
            );
        }

        /// <summary>
        /// A request to result a `CallHierarchyItem` in a document at a given position.
        /// Can be used as an input to an incoming or outgoing call hierarchy.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <param name="registrationOptions"></param>
        /// <returns></returns>
        public static ILanguageServerRegistry OnCallHierarchyPrepare(
            this ILanguageServerRegistry registry,
            Action<CallHierarchyPrepareParams, IObserver<IEnumerable<CallHierarchyItem>>> handler,
            CallHierarchyRegistrationOptions registrationOptions
        )
        {
            registrationOptions ??= new CallHierarchyRegistrationOptions();
            // Same factory-based registration as the cancellable streaming overload; the handler
            // here receives no CancellationToken, so it cannot observe cancellation of the
            // request.
            return registry.AddHandler(
                "textDocument/prepareCallHierarchy",
                new JsonRpcHandlerFactory(
                    services => new LanguageProtocolDelegatingHandlers.PartialResults<
                        CallHierarchyPrepareParams, Container<CallHierarchyItem>, CallHierarchyItem,
                        CallHierarchyRegistrationOptions>(
                        handler,
                        registrationOptions,
                        services.GetService<IProgressManager>(),
                        values => new Container<CallHierarchyItem>(values)
                    )
                )
            );
        }

        /// <summary>
        /// A request to result a `CallHierarchyItem` in a document at a given position.
        /// Can be used as an input to an incoming or outgoing call hierarchy.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <param name="registrationOptions"></param>
        /// <returns></returns>
        public static ILanguageServerRegistry OnCallHierarchyPrepare(
            this ILanguageServerRegistry registry,
            Action<CallHierarchyPrepareParams, IObserver<IEnumerable<CallHierarchyItem>>, CallHierarchyCapability, CancellationToken>
                handler,
            CallHierarchyRegistrationOptions registrationOptions
        )
        {
            registrationOptions ??= new CallHierarchyRegistrationOptions();
            // This overload uses the capability-aware PartialResults handler, so the client's
            // CallHierarchyCapability is passed to the handler alongside the observer and token.
            return registry.AddHandler(
                "textDocument/prepareCallHierarchy",
                new JsonRpcHandlerFactory(
                    services => new LanguageProtocolDelegatingHandlers.PartialResults<
                        CallHierarchyPrepareParams, Container<CallHierarchyItem>, CallHierarchyItem, CallHierarchyCapability,
                        CallHierarchyRegistrationOptions>(
                        handler,
                        registrationOptions,
                        services.GetService<IProgressManager>(),
                        values => new Container<CallHierarchyItem>(values)
                    )
                )
            );
        }

        /// <summary>
        /// A request to result a `CallHierarchyItem` in a document at a given position.
        /// Can be used as an input to an incoming or outgoing call hierarchy.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <param name="registrationOptions"></param>
        /// <returns></returns>
        public static ILanguageServerRegistry OnCallHierarchyPrepare(
            this ILanguageServerRegistry registry,
            Func<CallHierarchyPrepareParams, CallHierarchyCapability, CancellationToken, Task<Container<CallHierarchyItem>>>
                handler,
            CallHierarchyRegistrationOptions registrationOptions
        )
        {
            registrationOptions ??= new CallHierarchyRegistrationOptions();
            // Request rather than RequestRegistration is used here because the handler also takes
            // the client's CallHierarchyCapability.
            return registry.AddHandler(
                "textDocument/prepareCallHierarchy",
                new LanguageProtocolDelegatingHandlers.Request<
                    CallHierarchyPrepareParams, Container<CallHierarchyItem>, CallHierarchyCapability,
                    CallHierarchyRegistrationOptions>(handler, registrationOptions)
            );
        }

        /// <summary>
        /// A request to result a `CallHierarchyItem` in a document at a given position.
        /// Can be used as an input to an incoming or outgoing call hierarchy.
        /// </summary>
        /// <param name="mediator"></param>
        /// <param name="params"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static IRequestProgressObservable<IEnumerable<CallHierarchyItem>, Container<CallHierarchyItem>> RequestCallHierarchyPrepare(
            this ITextDocumentLanguageClient mediator,
            CallHierarchyPrepareParams @params,
            CancellationToken cancellationToken = default
        )
        {
            // The client follows partial results through the progress manager until the final
            // response arrives; each batch of items is wrapped in a Container so partial and final
            // results share one shape.
            return mediator.ProgressManager.MonitorUntil<Container<CallHierarchyItem>, CallHierarchyItem>(
                @params, value => new Container<CallHierarchyItem>(value),
                cancellationToken
            );
        }

        /// <summary>
        /// A request to result a `CallHierarchyItem` in a document at a given position.
        /// Can be used as an input to an incoming or outgoing call hierarchy.
        /// </summary>
        /// <param name="mediator"></param>
        /// <param name="params"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static IRequestProgressObservable<IEnumerable<CallHierarchyItem>, Container<CallHierarchyItem>> RequestCallHierarchyPrepare(
            this ILanguageClient mediator,
            CallHierarchyPrepareParams @params,
            CancellationToken cancellationToken = default
        )
        {
            // Same as the ITextDocumentLanguageClient overload, for callers holding the full
            // language client.
            return mediator.ProgressManager.MonitorUntil<Container<CallHierarchyItem>, CallHierarchyItem>(
                @params, value => new Container<CallHierarchyItem>(value),
                cancellationToken
            );
        }
    }
}
