/*
 * Registers editor-side handlers for "workspace/diagnostic/refresh" and lets a server send
 * DiagnosticRefreshParams. The On overloads differ only in delegate shape: with or without a
 * CancellationToken, sync or Task-returning, and with or without a capability object. Each
 * overload wraps the delegate and registers it under the same literal method name. The Send
 * overloads pass the params straight to SendNotification.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Workspace
{
    /// <summary>
    /// ExcludeFromCodeCoverage keeps this class out of code-coverage reports.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DiagnosticRefreshExtensions
    {
        /// <summary>
        /// Returns whatever AddHandler returns, an ILanguageClientRegistry, so registrations can be
        /// chained; this form gives the handler no CancellationToken.
        /// </summary>
        public static ILanguageClientRegistry OnDiagnosticRefresh(
            this ILanguageClientRegistry registry,
            Action<DiagnosticRefreshParams> handler
        ) => registry.AddHandler("workspace/diagnostic/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// For an async lambda such as async p =&gt; await Reload(), C# picks this Task-returning
        /// overload over the Action one, so the task reaches the wrapper instead of becoming async
        /// void.
        /// </summary>
        public static ILanguageClientRegistry OnDiagnosticRefresh(
            this ILanguageClientRegistry registry,
            Func<DiagnosticRefreshParams, Task> handler
        ) => registry.AddHandler("workspace/diagnostic/refresh", NotificationHandler.For(handler));

        public static ILanguageClientRegistry OnDiagnosticRefresh(
            this ILanguageClientRegistry registry,
            Action<DiagnosticRefreshParams, CancellationToken> handler
        ) => registry.AddHandler("workspace/diagnostic/refresh", NotificationHandler.For(handler));

        public static ILanguageClientRegistry OnDiagnosticRefresh(
            this ILanguageClientRegistry registry,
            Func<DiagnosticRefreshParams, CancellationToken, Task> handler
        ) => registry.AddHandler("workspace/diagnostic/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// Uses NotificationCapability around a HandlerAdapter delegate instead of
        /// NotificationHandler.For, so the handler also receives a capability object of the type
        /// named in its signature.
        /// </summary>
        public static ILanguageClientRegistry OnDiagnosticRefresh(
            this ILanguageClientRegistry registry,
            Action<DiagnosticRefreshParams, CodeLensWorkspaceClientCapabilities, CancellationToken> handler
        ) => registry.AddHandler("workspace/diagnostic/refresh", new LanguageProtocolDelegatingHandlers.NotificationCapability<DiagnosticRefreshParams, CodeLensWorkspaceClientCapabilities>(HandlerAdapter<CodeLensWorkspaceClientCapabilities>.Adapt<DiagnosticRefreshParams>(handler)));

        public static ILanguageClientRegistry OnDiagnosticRefresh(
            this ILanguageClientRegistry registry,
            Func<DiagnosticRefreshParams, CodeLensWorkspaceClientCapabilities, CancellationToken, Task> handler
        ) => registry.AddHandler("workspace/diagnostic/refresh", new LanguageProtocolDelegatingHandlers.NotificationCapability<DiagnosticRefreshParams, CodeLensWorkspaceClientCapabilities>(HandlerAdapter<CodeLensWorkspaceClientCapabilities>.Adapt<DiagnosticRefreshParams>(handler)));
        /// <summary>
        /// Takes no method name; only the params object reaches SendNotification, and the void
        /// return leaves the caller nothing to await.
        /// </summary>
        public static void SendDiagnosticRefresh(this IWorkspaceLanguageServer mediator, DiagnosticRefreshParams request)
        {
            mediator.SendNotification(request);
        }
        /// <summary>
        /// Same forwarding for an ILanguageServer handle, so a caller holding either interface can
        /// send the refresh.
        /// </summary>
        public static void SendDiagnosticRefresh(this ILanguageServer mediator, DiagnosticRefreshParams request)
        {
            mediator.SendNotification(request);
        }
    }
}
