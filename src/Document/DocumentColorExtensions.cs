/*
 * Registers server-side handlers for the text document color request and lets clients send that
 * request. The OnDocumentColor overloads wrap a task-returning delegate in a delegating Request
 * handler keyed by TextDocumentNames.DocumentColor. The ObserveDocumentColor overloads wrap an
 * observer-fed delegate in a PartialResults handler, which also takes an IProgressManager from the
 * service container. Both families pass their registration options through RegistrationAdapter,
 * with ColorProviderCapability as the client capability type. The two RequestDocumentColor methods
 * are the client side: each returns an observable of partial ColorInformation batches and the
 * final Container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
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
    /// Holds no state of its own, so each call adds one handler to the given registry and returns
    /// what AddHandler returns, which lets registrations be chained.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DocumentColorExtensions
    {
        /// <summary>
        /// Simplest shape, where the delegate sees only the params. HandlerAdapter.Adapt brings
        /// each delegate shape to the form the Request handler takes, so this overload and the next
        /// two differ only in which arguments the caller's delegate receives.
        /// </summary>
        public static ILanguageServerRegistry OnDocumentColor(this ILanguageServerRegistry registry, Func<DocumentColorParams, Task<Container<ColorInformation>>> handler, RegistrationOptionsDelegate<DocumentColorRegistrationOptions, ColorProviderCapability> registrationOptions)
        {
            return registry.AddHandler(
                TextDocumentNames.DocumentColor, new LanguageProtocolDelegatingHandlers.Request<DocumentColorParams, Container<ColorInformation>, DocumentColorRegistrationOptions, ColorProviderCapability>(HandlerAdapter<ColorProviderCapability>.Adapt(handler), RegistrationAdapter<ColorProviderCapability>.Adapt(registrationOptions))
            );
        }

        /// <summary>
        /// Same registration, but the delegate also gets the request's cancellation token so it can
        /// stop long color scans.
        /// </summary>
        public static ILanguageServerRegistry OnDocumentColor(this ILanguageServerRegistry registry, Func<DocumentColorParams, CancellationToken, Task<Container<ColorInformation>>> handler, RegistrationOptionsDelegate<DocumentColorRegistrationOptions, ColorProviderCapability> registrationOptions)
        {
            return registry.AddHandler(
                TextDocumentNames.DocumentColor, new LanguageProtocolDelegatingHandlers.Request<DocumentColorParams, Container<ColorInformation>, DocumentColorRegistrationOptions, ColorProviderCapability>(HandlerAdapter<ColorProviderCapability>.Adapt(handler), RegistrationAdapter<ColorProviderCapability>.Adapt(registrationOptions))
            );
        }

        /// <summary>
        /// The delegate also gets the client's ColorProviderCapability, so the result can depend on
        /// what the client declared it supports.
        /// </summary>
        public static ILanguageServerRegistry OnDocumentColor(this ILanguageServerRegistry registry, Func<DocumentColorParams, ColorProviderCapability, CancellationToken, Task<Container<ColorInformation>>> handler, RegistrationOptionsDelegate<DocumentColorRegistrationOptions, ColorProviderCapability> registrationOptions)
        {
            return registry.AddHandler(
                TextDocumentNames.DocumentColor, new LanguageProtocolDelegatingHandlers.Request<DocumentColorParams, Container<ColorInformation>, DocumentColorRegistrationOptions, ColorProviderCapability>(HandlerAdapter<ColorProviderCapability>.Adapt(handler), RegistrationAdapter<ColorProviderCapability>.Adapt(registrationOptions))
            );
        }

        /// <summary>
        /// Streaming shape, where the delegate pushes batches of ColorInformation into the observer
        /// instead of returning a task. AddHandler gets a factory over the service provider, so the
        /// IProgressManager is looked up only when the handler is built. Container.From turns the
        /// collected items into the single Container result the request returns.
        /// </summary>
        public static ILanguageServerRegistry ObserveDocumentColor(this ILanguageServerRegistry registry, Action<DocumentColorParams, IObserver<IEnumerable<ColorInformation>>> handler, RegistrationOptionsDelegate<DocumentColorRegistrationOptions, ColorProviderCapability> registrationOptions)
        {
            return registry.AddHandler(
                TextDocumentNames.DocumentColor, services => new LanguageProtocolDelegatingHandlers.PartialResults<DocumentColorParams, Container<ColorInformation>, ColorInformation, DocumentColorRegistrationOptions, ColorProviderCapability>(
                    PartialAdapter<ColorProviderCapability>.Adapt(handler),
                    RegistrationAdapter<ColorProviderCapability>.Adapt(registrationOptions),
                    services.GetService<IProgressManager>(),
                    Container<ColorInformation>.From
                )
            );
        }

        /// <summary>
        /// Same streaming registration, with the cancellation token handed to the delegate as well.
        /// </summary>
        public static ILanguageServerRegistry ObserveDocumentColor(this ILanguageServerRegistry registry, Action<DocumentColorParams, IObserver<IEnumerable<ColorInformation>>, CancellationToken> handler, RegistrationOptionsDelegate<DocumentColorRegistrationOptions, ColorProviderCapability> registrationOptions)
        {
            return registry.AddHandler(
                TextDocumentNames.DocumentColor, services => new LanguageProtocolDelegatingHandlers.PartialResults<DocumentColorParams, Container<ColorInformation>, ColorInformation, DocumentColorRegistrationOptions, ColorProviderCapability>(
                    PartialAdapter<ColorProviderCapability>.Adapt(handler),
                    RegistrationAdapter<ColorProviderCapability>.Adapt(registrationOptions),
                    services.GetService<IProgressManager>(),
                    Container<ColorInformation>.From
                )
            );
        }

        /// <summary>
        /// Streaming registration whose delegate also receives the client capability and the
        /// cancellation token.
        /// </summary>
        public static ILanguageServerRegistry ObserveDocumentColor(this ILanguageServerRegistry registry, Action<DocumentColorParams, IObserver<IEnumerable<ColorInformation>>, ColorProviderCapability, CancellationToken> handler, RegistrationOptionsDelegate<DocumentColorRegistrationOptions, ColorProviderCapability> registrationOptions)
        {
            return registry.AddHandler(
                TextDocumentNames.DocumentColor, services => new LanguageProtocolDelegatingHandlers.PartialResults<DocumentColorParams, Container<ColorInformation>, ColorInformation, DocumentColorRegistrationOptions, ColorProviderCapability>(
                    PartialAdapter<ColorProviderCapability>.Adapt(handler),
                    RegistrationAdapter<ColorProviderCapability>.Adapt(registrationOptions),
                    services.GetService<IProgressManager>(),
                    Container<ColorInformation>.From
                )
            );
        }

        /// <summary>
        /// Client side: MonitorUntil on the client's ProgressManager yields an observable that
        /// reports partial IEnumerable batches and the final Container built by Container.From. The
        /// token is passed through so the caller can cancel the request.
        /// </summary>
        public static IRequestProgressObservable<IEnumerable<ColorInformation>, Container<ColorInformation>> RequestDocumentColor(this ITextDocumentLanguageClient mediator, DocumentColorParams request, CancellationToken cancellationToken = default)
            => mediator.ProgressManager.MonitorUntil(request, Container<ColorInformation>.From, cancellationToken);

        /// <summary>
        /// Same request from an ILanguageClient instead of the text-document-scoped client, using
        /// its own ProgressManager.
        /// </summary>
        public static IRequestProgressObservable<IEnumerable<ColorInformation>, Container<ColorInformation>> RequestDocumentColor(this ILanguageClient mediator, DocumentColorParams request, CancellationToken cancellationToken = default)
            => mediator.ProgressManager.MonitorUntil(request, Container<ColorInformation>.From, cancellationToken);
    }
}
