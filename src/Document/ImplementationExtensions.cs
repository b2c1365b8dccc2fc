/*
 * Wires the textDocument/implementation method into both ends of a language-server connection. On
 * the server side, each registration helper adapts a caller's delegate, whatever its parameter
 * shape, and hands the registry a delegating handler plus adapted registration options under that
 * single method name. The handler either returns one LocationOrLocationLinks result or pushes
 * LocationOrLocationLink batches as partial results. On the client side, the request helpers send
 * ImplementationParams through the client's progress manager and return an observable that carries
 * the partial batches and the final response. The methods share no state, and each one is a single
 * forwarding call.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Progress;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document
{
    /// <summary>
    /// The class only forwards to registry and progress-manager calls, and this attribute keeps it
    /// out of coverage reports.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static class ImplementationExtensions
    {
        /// <summary>
        /// This is the simplest request form, where the handler sees only the params.
        /// HandlerAdapter turns it into the shape the Request handler expects, so one Request
        /// handler type serves all three request overloads. RegistrationAdapter does the same for
        /// the options delegate, which is nullable and is passed on as given.
        /// </summary>
        public static ILanguageServerRegistry OnImplementation(
            this ILanguageServerRegistry registry,
            Func<ImplementationParams, Task<LocationOrLocationLinks?>> handler,
            RegistrationOptionsDelegate<ImplementationRegistrationOptions, ImplementationCapability>?
                registrationOptions
        ) => registry.AddHandler(
            "textDocument/implementation",
            new LanguageProtocolDelegatingHandlers.Request<ImplementationParams, LocationOrLocationLinks?, ImplementationRegistrationOptions, ImplementationCapability>(
                HandlerAdapter<ImplementationCapability>.Adapt<ImplementationParams, LocationOrLocationLinks?>(handler),
                RegistrationAdapter<ImplementationCapability>.Adapt<ImplementationRegistrationOptions>(registrationOptions)
            ),
            null
        );

        /// <summary>
        /// The registration is the same as above, but the handler also receives the request's
        /// CancellationToken, so a long search can observe cancellation and stop early.
        /// </summary>
        public static ILanguageServerRegistry OnImplementation(
            this ILanguageServerRegistry registry,
            Func<ImplementationParams, CancellationToken, Task<LocationOrLocationLinks?>> handler,
            RegistrationOptionsDelegate<ImplementationRegistrationOptions, ImplementationCapability>?
                registrationOptions
        ) => registry.AddHandler(
            "textDocument/implementation",
            new LanguageProtocolDelegatingHandlers.Request<ImplementationParams, LocationOrLocationLinks?, ImplementationRegistrationOptions, ImplementationCapability>(
                HandlerAdapter<ImplementationCapability>.Adapt<ImplementationParams, LocationOrLocationLinks?>(handler),
                RegistrationAdapter<ImplementationCapability>.Adapt<ImplementationRegistrationOptions>(registrationOptions)
            ),
            null
        );

        /// <summary>
        /// In this variant the handler also receives the ImplementationCapability, so it can shape
        /// its answer to the client's declared capabilities. Only the delegate passed to
        /// HandlerAdapter differs from the other two request overloads.
        /// </summary>
        public static ILanguageServerRegistry OnImplementation(
            this ILanguageServerRegistry registry,
            Func<ImplementationParams, ImplementationCapability, CancellationToken, Task<LocationOrLocationLinks?>> handler,
            RegistrationOptionsDelegate<ImplementationRegistrationOptions, ImplementationCapability>?
                registrationOptions
        ) => registry.AddHandler(
            "textDocument/implementation",
            new LanguageProtocolDelegatingHandlers.Request<ImplementationParams, LocationOrLocationLinks?, ImplementationRegistrationOptions, ImplementationCapability>(
                HandlerAdapter<ImplementationCapability>.Adapt<ImplementationParams, LocationOrLocationLinks?>(handler),
                RegistrationAdapter<ImplementationCapability>.Adapt<ImplementationRegistrationOptions>(registrationOptions)
            ),
            null
        );

        /// <summary>
        /// In this streaming form the handler pushes batches of LocationOrLocationLink to the
        /// observer instead of returning one result. Registration goes through a
        /// JsonRpcHandlerFactory because PartialResults needs an IProgressManager, which is
        /// resolved from the service provider when the handler is built. GetService yields null if
        /// none is registered. LocationOrLocationLinks.From is passed as the conversion from
        /// observed items to the single response type.
        /// </summary>
        public static ILanguageServerRegistry ObserveImplementation(
            this ILanguageServerRegistry registry,
            Action<ImplementationParams, IObserver<IEnumerable<LocationOrLocationLink>>> handler,
            RegistrationOptionsDelegate<ImplementationRegistrationOptions, ImplementationCapability>?
                registrationOptions
        ) => registry.AddHandler(
            "textDocument/implementation",
            new JsonRpcHandlerFactory(
                services => new LanguageProtocolDelegatingHandlers.PartialResults<ImplementationParams, LocationOrLocationLinks, LocationOrLocationLink,
                    ImplementationRegistrationOptions, ImplementationCapability>(
                    PartialAdapter<ImplementationCapability>.Adapt<ImplementationParams, LocationOrLocationLink>(handler),
                    RegistrationAdapter<ImplementationCapability>.Adapt<ImplementationRegistrationOptions>(registrationOptions),
                    services.GetService<IProgressManager>(),
                    LocationOrLocationLinks.From
                )
            ),
            null
        );

        /// <summary>
        /// This works like the streaming form above, but the request's CancellationToken is handed
        /// to the handler so it can stop emitting batches once the request is cancelled.
        /// </summary>
        public static ILanguageServerRegistry ObserveImplementation(
            this ILanguageServerRegistry registry,
            Action<ImplementationParams, IObserver<IEnumerable<LocationOrLocationLink>>, CancellationToken> handler,
            RegistrationOptionsDelegate<ImplementationRegistrationOptions, ImplementationCapability>?
                registrationOptions
        ) => registry.AddHandler(
            "textDocument/implementation",
            new JsonRpcHandlerFactory(
                services => new LanguageProtocolDelegatingHandlers.PartialResults<ImplementationParams, LocationOrLocationLinks, LocationOrLocationLink,
                    ImplementationRegistrationOptions, ImplementationCapability>(
                    PartialAdapter<ImplementationCapability>.Adapt<ImplementationParams, LocationOrLocationLink>(handler),
                    RegistrationAdapter<ImplementationCapability>.Adapt<ImplementationRegistrationOptions>(registrationOptions),
                    services.GetService<IProgressManager>(),
                    LocationOrLocationLinks.From
                )
            ),
            null
        );

        /// <summary>
        /// This is the fullest streaming form, where the handler also gets the
        /// ImplementationCapability. The three Observe overloads differ only in the delegate passed
        /// to PartialAdapter. The factory, progress manager and From conversion are identical
        /// across them.
        /// </summary>
        public static ILanguageServerRegistry ObserveImplementation(
            this ILanguageServerRegistry registry,
            Action<ImplementationParams, IObserver<IEnumerable<LocationOrLocationLink>>, ImplementationCapability, CancellationToken>
                handler,
            RegistrationOptionsDelegate<ImplementationRegistrationOptions, ImplementationCapability>?
                registrationOptions
        ) => registry.AddHandler(
            "textDocument/implementation",
            new JsonRpcHandlerFactory(
                services => new LanguageProtocolDelegatingHandlers.PartialResults<ImplementationParams, LocationOrLocationLinks, LocationOrLocationLink,
                    ImplementationRegistrationOptions, ImplementationCapability>(
                    PartialAdapter<ImplementationCapability>.Adapt<ImplementationParams, LocationOrLocationLink>(handler),
                    RegistrationAdapter<ImplementationCapability>.Adapt<ImplementationRegistrationOptions>(registrationOptions),
                    services.GetService<IProgressManager>(),
                    LocationOrLocationLinks.From
                )
            ),
            null
        );

        /// <summary>
        /// This is the client-side counterpart of the handlers above. It returns an observable that
        /// yields each partial batch of LocationOrLocationLink as it arrives, together with the
        /// LocationOrLocationLinks response. The cancellationToken defaults to an uncancellable
        /// token when the caller omits it.
        /// </summary>
        public static IRequestProgressObservable<IEnumerable<LocationOrLocationLink>?, LocationOrLocationLinks?> RequestImplementation(
            this ITextDocumentLanguageClient mediator,
            ImplementationParams request,
            CancellationToken cancellationToken = default
        )
        {
            // Partial results are wrapped into a LocationOrLocationLinks, and
            // MonitorUntil completes when the final response arrives.
            return mediator.ProgressManager
               .MonitorUntil<LocationOrLocationLinks, LocationOrLocationLink>(
                    request, value => new LocationOrLocationLinks(value), cancellationToken
                );
        }

        /// <summary>
        /// This overload lets callers holding an ILanguageClient issue the request directly. It
        /// reads ProgressManager from that client instead of from the text-document client surface.
        /// </summary>
        public static IRequestProgressObservable<IEnumerable<LocationOrLocationLink>?, LocationOrLocationLinks?> RequestImplementation(
            this ILanguageClient mediator,
            ImplementationParams request,
            CancellationToken cancellationToken = default
        )
        {
            // Same monitoring as the ITextDocumentLanguageClient overload, so both client
            // surfaces follow partial results identically; keep the two in step.
            return mediator.ProgressManager
               .MonitorUntil<LocationOrLocationLinks, LocationOrLocationLink>(
                    request, value => new LocationOrLocationLinks(value), cancellationToken
                );
        }
    }
}
