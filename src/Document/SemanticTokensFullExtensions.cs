/*
 * Registers server-side handlers for the full-document semantic tokens request and offers
 * client-side calls that issue it. Each On overload wraps a Task-returning delegate into a request
 * handler, and HandlerAdapter brings every signature variant (with or without the client
 * capability and cancellation token) into the same delegating handler type. Each Observe overload
 * instead takes a delegate that pushes SemanticTokensPartialResult values to an observer. Those
 * handlers are built lazily from the service provider so they can obtain the IProgressManager.
 * Every overload converts its registration options through RegistrationAdapter and registers under
 * TextDocumentNames.SemanticTokensFull, while the client calls use the ProgressManager's
 * MonitorUntil to follow streamed partial results until the final response.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Progress;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;
using OmniSharp.Extensions.LanguageServer.Protocol.Server.Capabilities;
using System.Reactive.Threading.Tasks;
using System.Reactive.Subjects;
using MediatR;
using System.Reactive;
using System.Diagnostics.CodeAnalysis;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document
{
    /// <summary>
    /// The class holds no state, and each method returns whatever AddHandler returns, so
    /// registrations can be chained on the registry.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SemanticTokensFullExtensions
    {
        /// <summary>
        /// This is the simplest request form, where the handler sees only the params.
        /// HandlerAdapter reshapes the delegate to what the Request handler expects, and that
        /// handler's response type is declared as nullable SemanticTokens? even though the
        /// delegate's task yields SemanticTokens.
        /// </summary>
        public static ILanguageServerRegistry OnSemanticTokensFull(
            this ILanguageServerRegistry registry,
            Func<SemanticTokensParams, Task<SemanticTokens>> handler,
            RegistrationOptionsDelegate<SemanticTokensRegistrationOptions, SemanticTokensCapability> registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.SemanticTokensFull,
            new LanguageProtocolDelegatingHandlers.Request<SemanticTokensParams, SemanticTokens?, SemanticTokensRegistrationOptions, SemanticTokensCapability>(
                HandlerAdapter<SemanticTokensCapability>.Adapt(handler),
                RegistrationAdapter<SemanticTokensCapability>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// The registration is the same as above, but the handler also receives the request's
        /// CancellationToken, so a long tokenisation can stop when the request is cancelled.
        /// </summary>
        public static ILanguageServerRegistry OnSemanticTokensFull(
            this ILanguageServerRegistry registry,
            Func<SemanticTokensParams, CancellationToken, Task<SemanticTokens>> handler,
            RegistrationOptionsDelegate<SemanticTokensRegistrationOptions, SemanticTokensCapability> registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.SemanticTokensFull,
            new LanguageProtocolDelegatingHandlers.Request<SemanticTokensParams, SemanticTokens?, SemanticTokensRegistrationOptions, SemanticTokensCapability>(
                HandlerAdapter<SemanticTokensCapability>.Adapt(handler),
                RegistrationAdapter<SemanticTokensCapability>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// This is the fullest request form, where the handler also gets the
        /// SemanticTokensCapability the client announced and can shape its output to what that
        /// client supports.
        /// </summary>
        public static ILanguageServerRegistry OnSemanticTokensFull(
            this ILanguageServerRegistry registry,
            Func<SemanticTokensParams, SemanticTokensCapability, CancellationToken, Task<SemanticTokens>> handler,
            RegistrationOptionsDelegate<SemanticTokensRegistrationOptions, SemanticTokensCapability> registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.SemanticTokensFull,
            new LanguageProtocolDelegatingHandlers.Request<SemanticTokensParams, SemanticTokens?, SemanticTokensRegistrationOptions, SemanticTokensCapability>(
                HandlerAdapter<SemanticTokensCapability>.Adapt(handler),
                RegistrationAdapter<SemanticTokensCapability>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// This is the streaming form. Unlike the On overloads, AddHandler receives a factory
        /// taking the service provider, because the handler needs IProgressManager at construction
        /// to report partial results. The handler writes SemanticTokensPartialResult values to the
        /// observer, and SemanticTokens.From is supplied as the conversion used to produce the
        /// final SemanticTokens response.
        /// </summary>
        public static ILanguageServerRegistry ObserveSemanticTokensFull(
            this ILanguageServerRegistry registry,
            Action<SemanticTokensParams, IObserver<SemanticTokensPartialResult>> handler,
            RegistrationOptionsDelegate<SemanticTokensRegistrationOptions, SemanticTokensCapability> registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.SemanticTokensFull,
            services => new LanguageProtocolDelegatingHandlers.PartialResult<SemanticTokensParams, SemanticTokens, SemanticTokensPartialResult, SemanticTokensRegistrationOptions, SemanticTokensCapability>(
                PartialAdapter<SemanticTokensCapability>.Adapt<SemanticTokensParams, SemanticTokensPartialResult>(handler),
                RegistrationAdapter<SemanticTokensCapability>.Adapt(registrationOptions),
                services.GetService<IProgressManager>(),
                SemanticTokens.From
            )
        );

        /// <summary>
        /// This streaming form also passes a CancellationToken to the handler alongside the
        /// observer.
        /// </summary>
        public static ILanguageServerRegistry ObserveSemanticTokensFull(
            this ILanguageServerRegistry registry,
            Action<SemanticTokensParams, IObserver<SemanticTokensPartialResult>, CancellationToken> handler,
            RegistrationOptionsDelegate<SemanticTokensRegistrationOptions, SemanticTokensCapability> registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.SemanticTokensFull,
            services => new LanguageProtocolDelegatingHandlers.PartialResult<SemanticTokensParams, SemanticTokens, SemanticTokensPartialResult, SemanticTokensRegistrationOptions, SemanticTokensCapability>(
                PartialAdapter<SemanticTokensCapability>.Adapt<SemanticTokensParams, SemanticTokensPartialResult>(handler),
                RegistrationAdapter<SemanticTokensCapability>.Adapt(registrationOptions),
                services.GetService<IProgressManager>(),
                SemanticTokens.From
            )
        );

        /// <summary>
        /// This streaming form also hands the handler the client's SemanticTokensCapability. The
        /// factory, progress manager lookup and SemanticTokens.From conversion match the two
        /// streaming overloads above.
        /// </summary>
        public static ILanguageServerRegistry ObserveSemanticTokensFull(
            this ILanguageServerRegistry registry,
            Action<SemanticTokensParams, IObserver<SemanticTokensPartialResult>, SemanticTokensCapability, CancellationToken> handler,
            RegistrationOptionsDelegate<SemanticTokensRegistrationOptions, SemanticTokensCapability> registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.SemanticTokensFull,
            services => new LanguageProtocolDelegatingHandlers.PartialResult<SemanticTokensParams, SemanticTokens, SemanticTokensPartialResult, SemanticTokensRegistrationOptions, SemanticTokensCapability>(
                PartialAdapter<SemanticTokensCapability>.Adapt<SemanticTokensParams, SemanticTokensPartialResult>(handler),
                RegistrationAdapter<SemanticTokensCapability>.Adapt(registrationOptions),
                services.GetService<IProgressManager>(),
                SemanticTokens.From
            )
        );

        /// <summary>
        /// Client side: MonitorUntil follows partial results
        /// until the final response arrives. The first lambda builds the final SemanticTokens from
        /// a value, and the second wraps each streamed value as a SemanticTokensPartialResult.
        /// </summary>
        public static IRequestProgressObservable<SemanticTokensPartialResult, SemanticTokens> RequestSemanticTokensFull(
            this ITextDocumentLanguageClient mediator,
            SemanticTokensParams request,
            CancellationToken cancellationToken = default
        ) => mediator.ProgressManager.MonitorUntil(request, value => new SemanticTokens(value), value => new SemanticTokensPartialResult(value), cancellationToken);

        /// <summary>
        /// Same as the overload above for a general ILanguageClient.
        /// </summary>
        public static IRequestProgressObservable<SemanticTokensPartialResult, SemanticTokens> RequestSemanticTokensFull(
            this ILanguageClient mediator,
            SemanticTokensParams request,
            CancellationToken cancellationToken = default
        ) => mediator.ProgressManager.MonitorUntil(request, value => new SemanticTokens(value), value => new SemanticTokensPartialResult(value), cancellationToken);
    }
}
