/*
 * Registers editor-side handlers for "workspace/inlayHint/refresh" and sends
 * InlayHintRefreshParams from the server side. Four overloads wrap a plain delegate with
 * NotificationHandler.For. Two overloads, whose delegate takes
 * InlayHintWorkspaceClientCapabilities, go through HandlerAdapter and NotificationCapability
 * instead. Every overload registers under the same method string, so a typo in one would split
 * handlers across two names.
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
    /// ExcludeFromCodeCoverage omits this class from coverage reports.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class InlayHintRefreshExtensions
    {
        /// <summary>
        /// The simplest form: the handler sees only the params and gets no CancellationToken to
        /// observe.
        /// </summary>
        public static ILanguageClientRegistry OnInlayHintRefresh(
            this ILanguageClientRegistry registry,
            Action<InlayHintRefreshParams> handler
        ) => registry.AddHandler("workspace/inlayHint/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// An async lambda binds here rather than to the Action overload, because C# prefers the
        /// conversion whose return type matches the lambda's inferred Task.
        /// </summary>
        public static ILanguageClientRegistry OnInlayHintRefresh(
            this ILanguageClientRegistry registry,
            Func<InlayHintRefreshParams, Task> handler
        ) => registry.AddHandler("workspace/inlayHint/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// Same as the first form, but the handler is also given a CancellationToken.
        /// </summary>
        public static ILanguageClientRegistry OnInlayHintRefresh(
            this ILanguageClientRegistry registry,
            Action<InlayHintRefreshParams, CancellationToken> handler
        ) => registry.AddHandler("workspace/inlayHint/refresh", NotificationHandler.For(handler));

        public static ILanguageClientRegistry OnInlayHintRefresh(
            this ILanguageClientRegistry registry,
            Func<InlayHintRefreshParams, CancellationToken, Task> handler
        ) => registry.AddHandler("workspace/inlayHint/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// The handler receives InlayHintWorkspaceClientCapabilities alongside the params and
        /// token, supplied through the NotificationCapability wrapper.
        /// </summary>
        public static ILanguageClientRegistry OnInlayHintRefresh(
            this ILanguageClientRegistry registry,
            Action<InlayHintRefreshParams, InlayHintWorkspaceClientCapabilities, CancellationToken> handler
        ) => registry.AddHandler("workspace/inlayHint/refresh", new LanguageProtocolDelegatingHandlers.NotificationCapability<InlayHintRefreshParams, InlayHintWorkspaceClientCapabilities>(HandlerAdapter<InlayHintWorkspaceClientCapabilities>.Adapt<InlayHintRefreshParams>(handler)));

        public static ILanguageClientRegistry OnInlayHintRefresh(
            this ILanguageClientRegistry registry,
            Func<InlayHintRefreshParams, InlayHintWorkspaceClientCapabilities, CancellationToken, Task> handler
        ) => registry.AddHandler("workspace/inlayHint/refresh", new LanguageProtocolDelegatingHandlers.NotificationCapability<InlayHintRefreshParams, InlayHintWorkspaceClientCapabilities>(HandlerAdapter<InlayHintWorkspaceClientCapabilities>.Adapt<InlayHintRefreshParams>(handler)));
        /// <summary>
        /// Forwards the params unchanged to SendNotification; no method name or reply is involved
        /// here.
        /// </summary>
        public static void SendInlayHintRefresh(this IWorkspaceLanguageServer mediator, InlayHintRefreshParams request)
        {
            mediator.SendNotification(request);
        }
        /// <summary>
        /// Overload for an ILanguageServer handle with the same single forwarding call.
        /// </summary>
        public static void SendInlayHintRefresh(this ILanguageServer mediator, InlayHintRefreshParams request)
        {
            mediator.SendNotification(request);
        }
    }
}
