/*
 * Extension methods that wire the LSP "workspace/diagnostic" request into the OmniSharp
 * language-server registry on the server side, and send it from the client side. The On overloads
 * register a plain request handler that returns one WorkspaceDiagnosticReport. The Observe
 * overloads register a handler that returns an initial report and can also stream
 * WorkspaceDiagnosticReportPartialResult values through an observer. The client-side
 * RequestWorkspaceDiagnostic overloads hand the request to the client's progress manager, so the
 * caller sees partial results and the final report as one observable.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive;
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
using OmniSharp.Extensions.LanguageServer.Protocol.Server.Capabilities;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Workspace
{
    /// <summary>
    /// Coverage tools skip the whole class, since every member only forwards its arguments into
    /// library handler types.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static  class WorkspaceDiagnosticExtensions
    {
        /// <summary>
        /// Simplest server form: the handler gets only the params, with no cancellation token or
        /// client capabilities. HandlerAdapter and RegistrationAdapter turn the callbacks into the
        /// shapes the delegating Request handler takes, and the handler instance is built once,
        /// here, rather than per service scope.
        /// </summary>
        public static ILanguageServerRegistry OnWorkspaceDiagnostic(
            this ILanguageServerRegistry registry,
            Func<WorkspaceDiagnosticParams, Task<WorkspaceDiagnosticReport>> handler,
            RegistrationOptionsDelegate<DiagnosticsRegistrationOptions, DiagnosticWorkspaceClientCapabilities>? registrationOptions ) => registry.AddHandler(
            "workspace/diagnostic",
            new LanguageProtocolDelegatingHandlers.Request
                <WorkspaceDiagnosticParams, WorkspaceDiagnosticReport,
                    DiagnosticsRegistrationOptions, DiagnosticWorkspaceClientCapabilities>(
                    HandlerAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(registrationOptions)
                )
        );


        /// <summary>
        /// Same registration as the params-only overload, but the handler also gets a
        /// CancellationToken. This lets long diagnostic scans stop when the request is cancelled.
        /// </summary>
        public static ILanguageServerRegistry OnWorkspaceDiagnostic(
            this ILanguageServerRegistry registry,
            Func<WorkspaceDiagnosticParams, CancellationToken, Task<WorkspaceDiagnosticReport>> handler,
            RegistrationOptionsDelegate<DiagnosticsRegistrationOptions, DiagnosticWorkspaceClientCapabilities>? registrationOptions ) => registry.AddHandler(
            "workspace/diagnostic",
            new LanguageProtocolDelegatingHandlers.Request
                <WorkspaceDiagnosticParams, WorkspaceDiagnosticReport,
                    DiagnosticsRegistrationOptions, DiagnosticWorkspaceClientCapabilities>(
                    HandlerAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(registrationOptions)
                )
        );

        /// <summary>
        /// Fullest plain form: the handler also sees the DiagnosticWorkspaceClientCapabilities. It
        /// can then shape its report to what the connected client declared. registrationOptions is
        /// nullable and is passed to the adapter unchanged in every overload.
        /// </summary>
        public static ILanguageServerRegistry OnWorkspaceDiagnostic(
            this ILanguageServerRegistry registry,
            Func<WorkspaceDiagnosticParams, DiagnosticWorkspaceClientCapabilities, CancellationToken, Task<WorkspaceDiagnosticReport>> handler,
            RegistrationOptionsDelegate<DiagnosticsRegistrationOptions, DiagnosticWorkspaceClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "workspace/diagnostic",
            new LanguageProtocolDelegatingHandlers.Request
                <WorkspaceDiagnosticParams, WorkspaceDiagnosticReport,
                    DiagnosticsRegistrationOptions, DiagnosticWorkspaceClientCapabilities>(
                    HandlerAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(registrationOptions)
                )
        );

        /// <summary>
        /// Streaming form: initialHandler produces the first report, and handler pushes partial
        /// results into the observer it is given. Unlike the On overloads, this passes a factory
        /// over the service provider, so the IProgressManager is resolved from the container when
        /// the handler is built. GetService yields null if none is registered.
        /// WorkspaceDiagnosticReport.From is passed to the handler alongside the partial-result
        /// type.
        /// </summary>
        public static ILanguageServerRegistry ObserveWorkspaceDiagnostic(
            this ILanguageServerRegistry registry,
            Func<WorkspaceDiagnosticParams, Task<WorkspaceDiagnosticReport>> initialHandler,
            Action<WorkspaceDiagnosticParams, IObserver<WorkspaceDiagnosticReportPartialResult>> handler,
            RegistrationOptionsDelegate<DiagnosticsRegistrationOptions, DiagnosticWorkspaceClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "workspace/diagnostic",
            services => new
                LanguageProtocolDelegatingHandlers.PartialResultWithInitialValue<WorkspaceDiagnosticParams,
                    WorkspaceDiagnosticReport, WorkspaceDiagnosticReportPartialResult, DiagnosticsRegistrationOptions
                    , DiagnosticWorkspaceClientCapabilities>(
                    HandlerAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(initialHandler),
                    PartialAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(registrationOptions),
                    services.GetService<IProgressManager>(), WorkspaceDiagnosticReport.From
                )
        );

        /// <summary>
        /// Same streaming registration, but both the initial handler and the partial-result
        /// callback receive the request's CancellationToken.
        /// </summary>
        public static ILanguageServerRegistry ObserveWorkspaceDiagnostic(
            this ILanguageServerRegistry registry,
            Func<WorkspaceDiagnosticParams, CancellationToken, Task<WorkspaceDiagnosticReport>> initialHandler,
            Action<WorkspaceDiagnosticParams, IObserver<WorkspaceDiagnosticReportPartialResult>, CancellationToken> handler,
            RegistrationOptionsDelegate<DiagnosticsRegistrationOptions, DiagnosticWorkspaceClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "workspace/diagnostic",
            services => new
                LanguageProtocolDelegatingHandlers.PartialResultWithInitialValue<WorkspaceDiagnosticParams,
                    WorkspaceDiagnosticReport, WorkspaceDiagnosticReportPartialResult, DiagnosticsRegistrationOptions
                    , DiagnosticWorkspaceClientCapabilities>(
                    HandlerAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(initialHandler),
                    PartialAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(registrationOptions),
                    services.GetService<IProgressManager>(), WorkspaceDiagnosticReport.From
                )
        );

        /// <summary>
        /// The partial-result callback here also gets the client capabilities, while initialHandler
        /// still sees only the params and the token. Callers that need capabilities in the initial
        /// report must read them inside the partial callback instead.
        /// </summary>
        public static ILanguageServerRegistry ObserveWorkspaceDiagnostic(
            this ILanguageServerRegistry registry,
            Func<WorkspaceDiagnosticParams, CancellationToken, Task<WorkspaceDiagnosticReport>> initialHandler,
            Action<WorkspaceDiagnosticParams, IObserver<WorkspaceDiagnosticReportPartialResult>, DiagnosticWorkspaceClientCapabilities, CancellationToken> handler,
            RegistrationOptionsDelegate<DiagnosticsRegistrationOptions, DiagnosticWorkspaceClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "workspace/diagnostic",
            services => new
                LanguageProtocolDelegatingHandlers.PartialResultWithInitialValue<WorkspaceDiagnosticParams,
                    WorkspaceDiagnosticReport, WorkspaceDiagnosticReportPartialResult, DiagnosticsRegistrationOptions
                    , DiagnosticWorkspaceClientCapabilities>(
                    HandlerAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(initialHandler),
                    PartialAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<DiagnosticWorkspaceClientCapabilities>.Adapt(registrationOptions),
                    services.GetService<IProgressManager>(), WorkspaceDiagnosticReport.From
                )
        );
        
        
        /// <summary>
        /// Client-side call on a workspace-scoped client. It does no work of its own and delegates
        /// entirely to ProgressManager.MonitorUntil, giving the request, the From conversion and
        /// the token. The returned observable carries partial results until the final
        /// WorkspaceDiagnosticReport arrives.
        /// </summary>
        public static IRequestProgressObservable<WorkspaceDiagnosticReportPartialResult,
            WorkspaceDiagnosticReport>
            RequestWorkspaceDiagnostic(
                this IWorkspaceLanguageClient mediator, WorkspaceDiagnosticParams request,
                CancellationToken cancellationToken = default)
            => mediator.ProgressManager.MonitorUntil(request, WorkspaceDiagnosticReport.From, cancellationToken);

        /// <summary>
        /// Identical to the IWorkspaceLanguageClient overload, but for a full ILanguageClient, so
        /// callers holding either client type can issue the request the same way.
        /// </summary>
        public static IRequestProgressObservable<WorkspaceDiagnosticReportPartialResult,
            WorkspaceDiagnosticReport>
            RequestWorkspaceDiagnostic(
                this ILanguageClient mediator, WorkspaceDiagnosticParams request,
                CancellationToken cancellationToken = default)
            => mediator.ProgressManager.MonitorUntil(request, WorkspaceDiagnosticReport.From, cancellationToken);
    }
}
