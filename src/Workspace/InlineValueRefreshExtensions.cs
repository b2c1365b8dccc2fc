/*
 * Registers editor-side handlers for "workspace/inlineValue/refresh" and lets the server emit
 * InlineValueRefreshParams. Handler overloads cover sync or Task-returning delegates, with or
 * without a CancellationToken. Two of them also pass InlineValueWorkspaceClientCapabilities
 * through a NotificationCapability built from HandlerAdapter. All registrations share one literal
 * method string, and the result of AddHandler is returned for chaining.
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
    /// ExcludeFromCodeCoverage leaves this class out of coverage measurement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class InlineValueRefreshExtensions
    {
        /// <summary>
        /// This form gives the handler no CancellationToken, so it cannot stop early when the
        /// notification is cancelled.
        /// </summary>
        public static ILanguageClientRegistry OnInlineValueRefresh(
            this ILanguageClientRegistry registry,
            Action<InlineValueRefreshParams> handler
        ) => registry.AddHandler("workspace/inlineValue/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// A Task-returning lambda, for example p =&gt; RefreshAsync(p), resolves to this overload,
        /// so the returned task goes to the wrapper rather than being dropped.
        /// </summary>
        public static ILanguageClientRegistry OnInlineValueRefresh(
            this ILanguageClientRegistry registry,
            Func<InlineValueRefreshParams, Task> handler
        ) => registry.AddHandler("workspace/inlineValue/refresh", NotificationHandler.For(handler));

        public static ILanguageClientRegistry OnInlineValueRefresh(
            this ILanguageClientRegistry registry,
            Action<InlineValueRefreshParams, CancellationToken> handler
        ) => registry.AddHandler("workspace/inlineValue/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// This form passes a CancellationToken that the handler can forward into its own awaited
        /// calls.
        /// </summary>
        public static ILanguageClientRegistry OnInlineValueRefresh(
            this ILanguageClientRegistry registry,
            Func<InlineValueRefreshParams, CancellationToken, Task> handler
        ) => registry.AddHandler("workspace/inlineValue/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// Adds InlineValueWorkspaceClientCapabilities to the handler's arguments via
        /// HandlerAdapter, wrapped in NotificationCapability rather than NotificationHandler.For.
        /// </summary>
        public static ILanguageClientRegistry OnInlineValueRefresh(
            this ILanguageClientRegistry registry,
            Action<InlineValueRefreshParams, InlineValueWorkspaceClientCapabilities, CancellationToken> handler
        ) => registry.AddHandler("workspace/inlineValue/refresh", new LanguageProtocolDelegatingHandlers.NotificationCapability<InlineValueRefreshParams, InlineValueWorkspaceClientCapabilities>(HandlerAdapter<InlineValueWorkspaceClientCapabilities>.Adapt<InlineValueRefreshParams>(handler)));

        public static ILanguageClientRegistry OnInlineValueRefresh(
            this ILanguageClientRegistry registry,
            Func<InlineValueRefreshParams, InlineValueWorkspaceClientCapabilities, CancellationToken, Task> handler
        ) => registry.AddHandler("workspace/inlineValue/refresh", new LanguageProtocolDelegatingHandlers.NotificationCapability<InlineValueRefreshParams, InlineValueWorkspaceClientCapabilities>(HandlerAdapter<InlineValueWorkspaceClientCapabilities>.Adapt<InlineValueRefreshParams>(handler)));
        /// <summary>
        /// Only the params object goes to SendNotification; the void return means the caller
        /// neither waits nor sees a result.
        /// </summary>
        public static void SendInlineValueRefresh(this IWorkspaceLanguageServer mediator, InlineValueRefreshParams request)
        {
            mediator.SendNotification(request);
        }
        /// <summary>
        /// Same forwarding, offered on ILanguageServer so either server interface can raise the
        /// refresh.
        /// </summary>
        public static void SendInlineValueRefresh(this ILanguageServer mediator, InlineValueRefreshParams request)
        {
            mediator.SendNotification(request);
        }
    }
}
