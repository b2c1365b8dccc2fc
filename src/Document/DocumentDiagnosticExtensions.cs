/*
 * Wires the LSP "textDocument/diagnostic" request into the OmniSharp framework on both the server
 * and the client side. The OnDocumentDiagnostic overloads register a handler that answers a
 * request with a single RelatedDocumentDiagnosticReport. The ObserveDocumentDiagnostic overloads
 * register a handler that pairs an initial report with a stream of
 * DocumentDiagnosticReportPartialResult values. The RequestDocumentDiagnostic overloads let a
 * client send the request and watch partial results through the progress manager. Every server
 * overload hands its delegates to HandlerAdapter, PartialAdapter or RegistrationAdapter, so each
 * delegate shape ends up in the same generic delegating handler types.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Progress;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using OmniSharp.Extensions.LanguageServer.Protocol.Server.Capabilities;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document;

/// <summary>
/// Extension methods on the server registry and the client interfaces; the class holds no state.
/// Each method is a single expression that builds a handler or a request observable. All
/// registration overloads use the same method name, so they differ only in the delegate shape they
/// accept.
/// </summary>
[ExcludeFromCodeCoverage]
public static class DocumentDiagnosticExtensions
{
    /// <summary>
    /// Registers a handler that receives only the request parameters. The handler's nullable Task
    /// result is adapted with HandlerAdapter. The registration options delegate is nullable, and it
    /// is passed to RegistrationAdapter even when it is null. The registry returned by AddHandler
    /// is returned again, so calls can be chained.
    /// </summary>
    public static ILanguageServerRegistry OnDocumentDiagnostic(
        this ILanguageServerRegistry registry,
        Func<DocumentDiagnosticParams, Task<RelatedDocumentDiagnosticReport?>> handler,
        RegistrationOptionsDelegate<DiagnosticsRegistrationOptions, DiagnosticClientCapabilities>? registrationOptions
    ) =>
        registry.AddHandler
        (
            "textDocument/diagnostic",
            new LanguageProtocolDelegatingHandlers.Request<
                DocumentDiagnosticParams,
                RelatedDocumentDiagnosticReport,
                DiagnosticsRegistrationOptions,
                DiagnosticClientCapabilities>
            (
                HandlerAdapter<DiagnosticClientCapabilities>.Adapt(handler),
                RegistrationAdapter<DiagnosticClientCapabilities>.Adapt(registrationOptions)
            )
        );

    /// <summary>
    /// Same registration as the overload above, except the handler also receives the request's
    /// CancellationToken. A long-running diagnostic computation can therefore stop when the client
    /// cancels.
    /// </summary>
    public static ILanguageServerRegistry OnDocumentDiagnostic(
        this ILanguageServerRegistry registry,
        Func<DocumentDiagnosticParams, CancellationToken, Task<RelatedDocumentDiagnosticReport?>> handler,
        RegistrationOptionsDelegate<DiagnosticsRegistrationOptions, DiagnosticClientCapabilities>? registrationOptions
    ) =>
        registry.AddHandler
        (
            "textDocument/diagnostic",
            new LanguageProtocolDelegatingHandlers.Request<
                DocumentDiagnosticParams,
                RelatedDocumentDiagnosticReport,
                DiagnosticsRegistrationOptions,
                DiagnosticClientCapabilities>
            (
                HandlerAdapter<DiagnosticClientCapabilities>.Adapt(handler),
                RegistrationAdapter<DiagnosticClientCapabilities>.Adapt(registrationOptions)
            )
        );
    /// <summary>
    /// Here the handler also receives the DiagnosticClientCapabilities. The handler can then shape
    /// its report to what the client declared it supports, without capturing the capabilities
    /// elsewhere.
    /// </summary>
    public static ILanguageServerRegistry OnDocumentDiagnostic(
        this ILanguageServerRegistry registry,
        Func<DocumentDiagnosticParams, DiagnosticClientCapabilities, CancellationToken, Task<RelatedDocumentDiagnosticReport?>> handler,
        RegistrationOptionsDelegate<DiagnosticsRegistrationOptions, DiagnosticClientCapabilities>? registrationOptions
    ) =>
        registry.AddHandler
        (
            "textDocument/diagnostic",
            new LanguageProtocolDelegatingHandlers.Request<
                DocumentDiagnosticParams,
                RelatedDocumentDiagnosticReport,
                DiagnosticsRegistrationOptions,
                DiagnosticClientCapabilities>
            (
                HandlerAdapter<DiagnosticClientCapabilities>.Adapt(handler),
                RegistrationAdapter<DiagnosticClientCapabilities>.Adapt(registrationOptions)
            )
        );
    /// <summary>
    /// The handler is wrapped in a JsonRpcHandlerFactory instead of being built eagerly. This lets
    /// the IProgressManager be resolved from the service provider when the factory runs. GetService
    /// returns null if no IProgressManager is registered. The initialHandler produces the first
    /// report, and the Action pushes partial results into the supplied IObserver.
    /// RelatedDocumentDiagnosticReport.From is passed in the same position as in the client-side
    /// MonitorUntil calls below.
    /// </summary>
    public static ILanguageServerRegistry ObserveDocumentDiagnostic(
        this ILanguageServerRegistry registry,
        Func<DocumentDiagnosticParams, Task<RelatedDocumentDiagnosticReport?>> initialHandler,
        Action<DocumentDiagnosticParams, IObserver<DocumentDiagnosticReportPartialResult>> handler,
        RegistrationOptionsDelegate<DiagnosticsRegistrationOptions, DiagnosticClientCapabilities>? registrationOptions
    ) =>
        registry.AddHandler
        (
            "textDocument/diagnostic",
            new JsonRpcHandlerFactory(
                services => new LanguageProtocolDelegatingHandlers.PartialResultWithInitialValue<
                    DocumentDiagnosticParams,
                    RelatedDocumentDiagnosticReport,
                    DocumentDiagnosticReportPartialResult,
                    DiagnosticsRegistrationOptions,
                    DiagnosticClientCapabilities>(
                    HandlerAdapter<DiagnosticClientCapabilities>.Adapt(initialHandler),
                    PartialAdapter<DiagnosticClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<DiagnosticClientCapabilities>.Adapt(registrationOptions),
                    services.GetService<IProgressManager>(),
                    RelatedDocumentDiagnosticReport.From
                )
            )
        );
    /// <summary>
    /// Cancellable form of the observing registration. Both the initial handler and the
    /// partial-result Action receive the CancellationToken, so each can stop work on cancellation.
    /// </summary>
    public static ILanguageServerRegistry ObserveDocumentDiagnostic(
        this ILanguageServerRegistry registry,
        Func<DocumentDiagnosticParams, CancellationToken, Task<RelatedDocumentDiagnosticReport?>> initialHandler,
        Action<DocumentDiagnosticParams, IObserver<DocumentDiagnosticReportPartialResult>, CancellationToken> handler,
        RegistrationOptionsDelegate<DiagnosticsRegistrationOptions, DiagnosticClientCapabilities>? registrationOptions
    ) =>
        registry.AddHandler
        (
            "textDocument/diagnostic",
            new JsonRpcHandlerFactory(
                services => new LanguageProtocolDelegatingHandlers.PartialResultWithInitialValue<
                    DocumentDiagnosticParams,
                    RelatedDocumentDiagnosticReport,
                    DocumentDiagnosticReportPartialResult,
                    DiagnosticsRegistrationOptions,
                    DiagnosticClientCapabilities>(
                    HandlerAdapter<DiagnosticClientCapabilities>.Adapt(initialHandler),
                    PartialAdapter<DiagnosticClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<DiagnosticClientCapabilities>.Adapt(registrationOptions),
                    services.GetService<IProgressManager>(),
                    RelatedDocumentDiagnosticReport.From
                )
            )
        );
    /// <summary>
    /// Only the partial-result Action receives DiagnosticClientCapabilities; the initial handler
    /// still gets just the parameters and the token. Capability-dependent logic therefore belongs
    /// in the streaming part.
    /// </summary>
    public static ILanguageServerRegistry ObserveDocumentDiagnostic(
        this ILanguageServerRegistry registry,
        Func<DocumentDiagnosticParams, CancellationToken, Task<RelatedDocumentDiagnosticReport?>> initialHandler,
        Action<DocumentDiagnosticParams, IObserver<DocumentDiagnosticReportPartialResult>, DiagnosticClientCapabilities, CancellationToken> handler,
        RegistrationOptionsDelegate<DiagnosticsRegistrationOptions, DiagnosticClientCapabilities>? registrationOptions
    ) =>
        registry.AddHandler
        (
            "textDocument/diagnostic",
            new JsonRpcHandlerFactory(
                services => new LanguageProtocolDelegatingHandlers.PartialResultWithInitialValue<
                    DocumentDiagnosticParams,
                    RelatedDocumentDiagnosticReport,
                    DocumentDiagnosticReportPartialResult,
                    DiagnosticsRegistrationOptions,
                    DiagnosticClientCapabilities>(
                    HandlerAdapter<DiagnosticClientCapabilities>.Adapt(initialHandler),
                    PartialAdapter<DiagnosticClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<DiagnosticClientCapabilities>.Adapt(registrationOptions),
                    services.GetService<IProgressManager>(),
                    RelatedDocumentDiagnosticReport.From
                )
            )
        );

    /// <summary>
    /// Client-side request for a mediator scoped to text documents. Instead of a plain request,
    /// MonitorUntil on the mediator's ProgressManager is used. The returned observable yields
    /// DocumentDiagnosticReportPartialResult values and ends with the nullable final report. The
    /// token defaults to none, so the request is not cancellable unless a token is supplied.
    /// </summary>
    public static IRequestProgressObservable<DocumentDiagnosticReportPartialResult, RelatedDocumentDiagnosticReport?> RequestDocumentDiagnostic(
        this ITextDocumentLanguageClient mediator,
        DocumentDiagnosticParams request,
        CancellationToken cancellationToken = default
    ) =>
        mediator.ProgressManager.MonitorUntil(request, RelatedDocumentDiagnosticReport.From, cancellationToken);
    /// <summary>
    /// Identical behaviour for the general ILanguageClient. Callers holding either client interface
    /// can issue the same request without casting.
    /// </summary>
    public static IRequestProgressObservable<DocumentDiagnosticReportPartialResult, RelatedDocumentDiagnosticReport?> RequestDocumentDiagnostic(
        this ILanguageClient mediator,
        DocumentDiagnosticParams request,
        CancellationToken cancellationToken = default
    ) =>
        mediator.ProgressManager.MonitorUntil(request, RelatedDocumentDiagnosticReport.From, cancellationToken);
}
