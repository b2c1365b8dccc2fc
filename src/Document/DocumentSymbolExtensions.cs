/*
 * Registers server-side handlers for the "textDocument/documentSymbol" request, and lets a client
 * send that request. The three OnDocumentSymbol overloads differ only in the arguments their
 * delegate takes, and each wraps it in a delegating Request handler. The three
 * ObserveDocumentSymbol overloads instead take a delegate that pushes batches of symbols into an
 * observer, and wrap it in a PartialResults handler that needs an IProgressManager. The two
 * RequestDocumentSymbol overloads are the client side, and both go through the client's progress
 * manager. Every registration method returns the registry it was given, so registrations can be
 * chained.
 */
using System;
using System.Collections.Generic;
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

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document;

/// <summary>
/// Coverage tools skip this class; its members only forward arguments into handler and adapter
/// constructors.
/// </summary>
[ExcludeFromCodeCoverage]
public static class DocumentSymbolExtensions
{
    /// <summary>
    /// Simplest shape: the delegate gets only the request parameters, with neither a cancellation
    /// token nor the client capability. HandlerAdapter.Adapt turns it into the delegate form the
    /// Request handler takes, and RegistrationAdapter.Adapt does the same for registrationOptions,
    /// which may be null and is passed on as given.
    /// </summary>
    public static ILanguageServerRegistry OnDocumentSymbol(
        this ILanguageServerRegistry registry,
        Func<DocumentSymbolParams, Task<SymbolInformationOrDocumentSymbolContainer>> handler,
        RegistrationOptionsDelegate<DocumentSymbolRegistrationOptions, DocumentSymbolCapability>? registrationOptions
    ) => registry.AddHandler(
        "textDocument/documentSymbol",
        new LanguageProtocolDelegatingHandlers.Request<DocumentSymbolParams, SymbolInformationOrDocumentSymbolContainer, DocumentSymbolRegistrationOptions, DocumentSymbolCapability>(
            HandlerAdapter<DocumentSymbolCapability>.Adapt(handler),
            RegistrationAdapter<DocumentSymbolCapability>.Adapt(registrationOptions)
        )
    );

    /// <summary>
    /// Same registration as the overload above, but the delegate also receives the request's
    /// cancellation token and can stop long symbol scans early.
    /// </summary>
    public static ILanguageServerRegistry OnDocumentSymbol(
        this ILanguageServerRegistry registry,
        Func<DocumentSymbolParams, CancellationToken, Task<SymbolInformationOrDocumentSymbolContainer>> handler,
        RegistrationOptionsDelegate<DocumentSymbolRegistrationOptions, DocumentSymbolCapability>? registrationOptions
    ) => registry.AddHandler(
        "textDocument/documentSymbol",
        new LanguageProtocolDelegatingHandlers.Request<DocumentSymbolParams, SymbolInformationOrDocumentSymbolContainer, DocumentSymbolRegistrationOptions, DocumentSymbolCapability>(
            HandlerAdapter<DocumentSymbolCapability>.Adapt(handler),
            RegistrationAdapter<DocumentSymbolCapability>.Adapt(registrationOptions)
        )
    );

    /// <summary>
    /// Widest Request shape: the delegate also gets the client's DocumentSymbolCapability, so one
    /// handler can shape its reply to what the client declared.
    /// </summary>
    public static ILanguageServerRegistry OnDocumentSymbol(
        this ILanguageServerRegistry registry,
        Func<DocumentSymbolParams, DocumentSymbolCapability, CancellationToken, Task<SymbolInformationOrDocumentSymbolContainer>> handler,
        RegistrationOptionsDelegate<DocumentSymbolRegistrationOptions, DocumentSymbolCapability>? registrationOptions
    ) => registry.AddHandler(
        "textDocument/documentSymbol",
        new LanguageProtocolDelegatingHandlers.Request<DocumentSymbolParams, SymbolInformationOrDocumentSymbolContainer, DocumentSymbolRegistrationOptions, DocumentSymbolCapability>(
            HandlerAdapter<DocumentSymbolCapability>.Adapt(handler),
            RegistrationAdapter<DocumentSymbolCapability>.Adapt(registrationOptions)
        )
    );

    /// <summary>
    /// The delegate returns nothing and reports results by calling the observer one or more times.
    /// Registration takes a factory over a service provider, so the handler is only built once
    /// services exist. GetService returns null when no IProgressManager is registered.
    /// SymbolInformationOrDocumentSymbolContainer.From builds the final container from the symbols
    /// the observer received.
    /// </summary>
    public static ILanguageServerRegistry ObserveDocumentSymbol(
        this ILanguageServerRegistry registry,
        Action<DocumentSymbolParams, IObserver<IEnumerable<SymbolInformationOrDocumentSymbol>>> handler,
        RegistrationOptionsDelegate<DocumentSymbolRegistrationOptions, DocumentSymbolCapability>? registrationOptions
    ) => registry.AddHandler(
        "textDocument/documentSymbol", services => new LanguageProtocolDelegatingHandlers.PartialResults<
            DocumentSymbolParams, SymbolInformationOrDocumentSymbolContainer, SymbolInformationOrDocumentSymbol,
            DocumentSymbolRegistrationOptions,
            DocumentSymbolCapability>(
            PartialAdapter<DocumentSymbolCapability>.Adapt(handler),
            RegistrationAdapter<DocumentSymbolCapability>.Adapt(registrationOptions),
            services.GetService<IProgressManager>(),
            SymbolInformationOrDocumentSymbolContainer.From
        )
    );

    /// <summary>
    /// Observer-based variant whose delegate also receives the cancellation token. Otherwise it is
    /// built exactly like the overload above.
    /// </summary>
    public static ILanguageServerRegistry ObserveDocumentSymbol(
        this ILanguageServerRegistry registry,
        Action<DocumentSymbolParams, IObserver<IEnumerable<SymbolInformationOrDocumentSymbol>>, CancellationToken> handler,
        RegistrationOptionsDelegate<DocumentSymbolRegistrationOptions, DocumentSymbolCapability>? registrationOptions
    ) => registry.AddHandler(
        "textDocument/documentSymbol", services => new LanguageProtocolDelegatingHandlers.PartialResults<
            DocumentSymbolParams, SymbolInformationOrDocumentSymbolContainer, SymbolInformationOrDocumentSymbol,
            DocumentSymbolRegistrationOptions,
            DocumentSymbolCapability>(
            PartialAdapter<DocumentSymbolCapability>.Adapt(handler),
            RegistrationAdapter<DocumentSymbolCapability>.Adapt(registrationOptions),
            services.GetService<IProgressManager>(),
            SymbolInformationOrDocumentSymbolContainer.From
        )
    );

    /// <summary>
    /// Observer-based variant whose delegate receives both the client capability and the
    /// cancellation token.
    /// </summary>
    public static ILanguageServerRegistry ObserveDocumentSymbol(
        this ILanguageServerRegistry registry,
        Action<DocumentSymbolParams, IObserver<IEnumerable<SymbolInformationOrDocumentSymbol>>, DocumentSymbolCapability, CancellationToken> handler,
        RegistrationOptionsDelegate<DocumentSymbolRegistrationOptions, DocumentSymbolCapability>? registrationOptions
    ) => registry.AddHandler(
        "textDocument/documentSymbol", services => new LanguageProtocolDelegatingHandlers.PartialResults<
            DocumentSymbolParams, SymbolInformationOrDocumentSymbolContainer, SymbolInformationOrDocumentSymbol,
            DocumentSymbolRegistrationOptions,
            DocumentSymbolCapability>(
            PartialAdapter<DocumentSymbolCapability>.Adapt(handler),
            RegistrationAdapter<DocumentSymbolCapability>.Adapt(registrationOptions),
            services.GetService<IProgressManager>(),
            SymbolInformationOrDocumentSymbolContainer.From
        )
    );

    /// <summary>
    /// Client-side call on a text-document client. The returned observable carries each batch of
    /// symbols as an IEnumerable, plus the final container. cancellationToken defaults to none, so
    /// the request then runs until the server answers.
    /// </summary>
    public static IRequestProgressObservable<IEnumerable<SymbolInformationOrDocumentSymbol>, SymbolInformationOrDocumentSymbolContainer> RequestDocumentSymbol(
        this ITextDocumentLanguageClient mediator,
        DocumentSymbolParams request,
        CancellationToken cancellationToken = default
    )
    {
        // SymbolInformationOrDocumentSymbolContainer.From is passed so that streamed parts can be
        // turned into the same container type a whole response carries.
        return mediator.ProgressManager.MonitorUntil(request, SymbolInformationOrDocumentSymbolContainer.From, cancellationToken);
    }

    /// <summary>
    /// Same request issued from a general ILanguageClient instead of the text-document client.
    /// </summary>
    public static IRequestProgressObservable<IEnumerable<SymbolInformationOrDocumentSymbol>, SymbolInformationOrDocumentSymbolContainer> RequestDocumentSymbol(
        this ILanguageClient mediator,
        DocumentSymbolParams request,
        CancellationToken cancellationToken = default
    )
    {
        // This is the same MonitorUntil call with the same From converter as the overload above,
        // so results are combined the same way whichever client type sends the request.
        return mediator.ProgressManager.MonitorUntil(request, SymbolInformationOrDocumentSymbolContainer.From, cancellationToken);
    }
}
