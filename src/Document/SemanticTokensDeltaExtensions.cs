/*
 * Registers handlers for the "textDocument/semanticTokens/full/delta" method on a language-server
 * registry, in two families. The OnSemanticTokensDelta overloads take a delegate that returns one
 * complete result. The ObserveSemanticTokensDelta overloads take a delegate that pushes partial
 * results into an observer. In every overload the user delegate and the optional
 * registration-options delegate go through adapters before a delegating handler is built and
 * passed to AddHandler. The registry is returned, so calls can be chained. Two client-side helpers
 * start the request and monitor its progress until the final result arrives.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Progress;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;

// ReSharper disable once CheckNamespace
namespace OmniSharp.Extensions.LanguageServer.Protocol.Document
{
    /// <summary>
    /// All six registration overloads name the same method string, so a server uses one of them for
    /// this method, not several. The overloads differ only in how much the handler delegate
    /// receives: the parameters alone, plus a cancellation token, or plus the client's
    /// SemanticTokensCapability as well.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SemanticTokensDeltaExtensions
    {
        /// <summary>
        /// Simplest request form: the handler sees only the delta parameters. HandlerAdapter wraps
        /// it into the shape that LanguageProtocolDelegatingHandlers.Request expects, and
        /// RegistrationAdapter does the same for registrationOptions, which is nullable and passed
        /// on unchanged. The handler's task may complete with null, as its
        /// SemanticTokensFullOrDelta? result type allows.
        /// </summary>
        public static ILanguageServerRegistry OnSemanticTokensDelta(
            this ILanguageServerRegistry registry,
            Func<SemanticTokensDeltaParams, Task<SemanticTokensFullOrDelta?>> handler,
            RegistrationOptionsDelegate<SemanticTokensRegistrationOptions, SemanticTokensCapability>? registrationOptions
        ) => registry.AddHandler(
            "textDocument/semanticTokens/full/delta",
            new LanguageProtocolDelegatingHandlers.Request<SemanticTokensDeltaParams, SemanticTokensFullOrDelta?, SemanticTokensRegistrationOptions, SemanticTokensCapability>(
                HandlerAdapter<SemanticTokensCapability>.Adapt<SemanticTokensDeltaParams, SemanticTokensFullOrDelta>(handler),
                RegistrationAdapter<SemanticTokensCapability>.Adapt<SemanticTokensRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// Same as the parameters-only overload, but the handler also receives the request's
        /// CancellationToken and can stop its work when the request is cancelled.
        /// </summary>
        public static ILanguageServerRegistry OnSemanticTokensDelta(
            this ILanguageServerRegistry registry,
            Func<SemanticTokensDeltaParams, CancellationToken, Task<SemanticTokensFullOrDelta?>> handler,
            RegistrationOptionsDelegate<SemanticTokensRegistrationOptions, SemanticTokensCapability>? registrationOptions
        ) => registry.AddHandler(
            "textDocument/semanticTokens/full/delta",
            new LanguageProtocolDelegatingHandlers.Request<SemanticTokensDeltaParams, SemanticTokensFullOrDelta?, SemanticTokensRegistrationOptions, SemanticTokensCapability>(
                HandlerAdapter<SemanticTokensCapability>.Adapt<SemanticTokensDeltaParams, SemanticTokensFullOrDelta>(handler),
                RegistrationAdapter<SemanticTokensCapability>.Adapt<SemanticTokensRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// Fullest request form: the handler also receives the SemanticTokensCapability the client
        /// reported, so it can shape the result to what that client supports. Registration goes
        /// through the same Request type and adapters as the two shorter overloads.
        /// </summary>
        public static ILanguageServerRegistry OnSemanticTokensDelta(
            this ILanguageServerRegistry registry,
            Func<SemanticTokensDeltaParams, SemanticTokensCapability, CancellationToken, Task<SemanticTokensFullOrDelta?>> handler,
            RegistrationOptionsDelegate<SemanticTokensRegistrationOptions, SemanticTokensCapability>? registrationOptions
        ) => registry.AddHandler(
            "textDocument/semanticTokens/full/delta",
            new LanguageProtocolDelegatingHandlers.Request<SemanticTokensDeltaParams, SemanticTokensFullOrDelta?, SemanticTokensRegistrationOptions, SemanticTokensCapability>(
                HandlerAdapter<SemanticTokensCapability>.Adapt<SemanticTokensDeltaParams, SemanticTokensFullOrDelta>(handler),
                RegistrationAdapter<SemanticTokensCapability>.Adapt<SemanticTokensRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// Streaming form: the handler pushes SemanticTokensFullOrDeltaPartialResult values into
        /// the observer instead of returning one value. A JsonRpcHandlerFactory defers building the
        /// PartialResult handler until the service provider is available. IProgressManager is then
        /// fetched with GetService, which yields null if no such service is registered.
        /// SemanticTokensFullOrDelta.From is handed over as the conversion into the final result
        /// type.
        /// </summary>
        public static ILanguageServerRegistry ObserveSemanticTokensDelta(
            this ILanguageServerRegistry registry,
            Action<SemanticTokensDeltaParams, IObserver<SemanticTokensFullOrDeltaPartialResult?>> handler,
            RegistrationOptionsDelegate<SemanticTokensRegistrationOptions, SemanticTokensCapability>? registrationOptions
        ) => registry.AddHandler(
            "textDocument/semanticTokens/full/delta",
            new JsonRpcHandlerFactory(
                services => new LanguageProtocolDelegatingHandlers.PartialResult<SemanticTokensDeltaParams, SemanticTokensFullOrDelta, SemanticTokensFullOrDeltaPartialResult,
                    SemanticTokensRegistrationOptions, SemanticTokensCapability>(
                    PartialAdapter<SemanticTokensCapability>.Adapt<SemanticTokensDeltaParams, SemanticTokensFullOrDeltaPartialResult>(handler),
                    RegistrationAdapter<SemanticTokensCapability>.Adapt<SemanticTokensRegistrationOptions>(registrationOptions),
                    services.GetService<IProgressManager>(),
                    SemanticTokensFullOrDelta.From
                )
            )
        );

        /// <summary>
        /// Streaming form whose handler also gets the request's CancellationToken, so it can stop
        /// pushing results into the observer when the request is cancelled. Handler construction,
        /// the IProgressManager lookup and the From conversion are the same as in the two-argument
        /// Observe overload.
        /// </summary>
        public static ILanguageServerRegistry ObserveSemanticTokensDelta(
            this ILanguageServerRegistry registry,
            Action<SemanticTokensDeltaParams, IObserver<SemanticTokensFullOrDeltaPartialResult?>, CancellationToken> handler,
            RegistrationOptionsDelegate<SemanticTokensRegistrationOptions, SemanticTokensCapability>? registrationOptions
        ) => registry.AddHandler(
            "textDocument/semanticTokens/full/delta",
            new JsonRpcHandlerFactory(
                services => new LanguageProtocolDelegatingHandlers.PartialResult<SemanticTokensDeltaParams, SemanticTokensFullOrDelta, SemanticTokensFullOrDeltaPartialResult,
                    SemanticTokensRegistrationOptions, SemanticTokensCapability>(
                    PartialAdapter<SemanticTokensCapability>.Adapt<SemanticTokensDeltaParams, SemanticTokensFullOrDeltaPartialResult>(handler),
                    RegistrationAdapter<SemanticTokensCapability>.Adapt<SemanticTokensRegistrationOptions>(registrationOptions),
                    services.GetService<IProgressManager>(),
                    SemanticTokensFullOrDelta.From
                )
            )
        );

        /// <summary>
        /// Fullest streaming form: the handler receives the parameters, the observer, the client's
        /// SemanticTokensCapability and the cancellation token. PartialAdapter adapts each Observe
        /// delegate shape to the one that PartialResult takes.
        /// </summary>
        public static ILanguageServerRegistry ObserveSemanticTokensDelta(
            this ILanguageServerRegistry registry,
            Action<SemanticTokensDeltaParams, IObserver<SemanticTokensFullOrDeltaPartialResult?>, SemanticTokensCapability, CancellationToken> handler,
            RegistrationOptionsDelegate<SemanticTokensRegistrationOptions, SemanticTokensCapability>? registrationOptions
        ) => registry.AddHandler(
            "textDocument/semanticTokens/full/delta",
            new JsonRpcHandlerFactory(
                services => new LanguageProtocolDelegatingHandlers.PartialResult<SemanticTokensDeltaParams, SemanticTokensFullOrDelta, SemanticTokensFullOrDeltaPartialResult,
                    SemanticTokensRegistrationOptions, SemanticTokensCapability>(
                    PartialAdapter<SemanticTokensCapability>.Adapt<SemanticTokensDeltaParams, SemanticTokensFullOrDeltaPartialResult>(handler),
                    RegistrationAdapter<SemanticTokensCapability>.Adapt<SemanticTokensRegistrationOptions>(registrationOptions),
                    services.GetService<IProgressManager>(),
                    SemanticTokensFullOrDelta.From
                )
            )
        );

        /// <summary>
        /// The two From converters passed here produce the typed final
        /// result and the typed partial results the caller observes.
        /// </summary>
        public static IRequestProgressObservable<SemanticTokensFullOrDeltaPartialResult?, SemanticTokensFullOrDelta?> RequestSemanticTokensDelta(
            this ITextDocumentLanguageClient mediator, SemanticTokensDeltaParams request, CancellationToken cancellationToken = default
        ) => mediator.ProgressManager.MonitorUntil(
            request, SemanticTokensFullOrDelta.From, SemanticTokensFullOrDeltaPartialResult.From, cancellationToken
        );

        /// <summary>
        /// Same as the text-document client overload, for the full language client.
        /// </summary>
        public static IRequestProgressObservable<SemanticTokensFullOrDeltaPartialResult?, SemanticTokensFullOrDelta?> RequestSemanticTokensDelta(
            this ILanguageClient mediator, SemanticTokensDeltaParams request, CancellationToken cancellationToken = default
        ) => mediator.ProgressManager.MonitorUntil(
            request, SemanticTokensFullOrDelta.From, SemanticTokensFullOrDeltaPartialResult.From, cancellationToken
        );
    }
}
