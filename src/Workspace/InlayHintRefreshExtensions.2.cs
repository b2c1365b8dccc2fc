#pragma warning disable CS0105, IDE0005 // https://github.com/dotnet/roslyn/issues/42501
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

using Newtonsoft.Json;
using MediatR;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization;

using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;
using OmniSharp.Extensions.LanguageServer.Protocol.Server.Capabilities;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Workspace
{
    /// <summary>
    /// Registration and send helpers for "workspace/inlayHint/refresh", marked in their summaries
    /// as added in protocol 3.17.0. All six registration overloads must use the same method string,
    /// because the client looks up handlers by that name. A mismatch in one overload would leave
    /// its handler silently unreachable. The plain overloads wrap the delegate with
    /// NotificationHandler.For. The capability overloads build a NotificationCapability with
    /// InlayHintWorkspaceClientCapabilities, so the handler receives that capability object
    /// together with the params and the cancellation token. Both send methods return void and go
    /// through SendNotification, so no response is awaited. One send method extends
    /// IWorkspaceLanguageServer and the other extends ILanguageServer, so either server abstraction
    /// can trigger the refresh.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class InlayHintRefreshExtensions
    {
        /// <summary>
        /// @since 3.17.0
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnInlayHintRefresh(
            this ILanguageClientRegistry registry,
            Action<InlayHintRefreshParams> handler
        ) => registry.AddHandler("workspace/inlayHint/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// @since 3.17.0
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnInlayHintRefresh(
            this ILanguageClientRegistry registry,
            Func<InlayHintRefreshParams, Task> handler
        ) => registry.AddHandler("workspace/inlayHint/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// @since 3.17.0
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnInlayHintRefresh(
            this ILanguageClientRegistry registry,
            Action<InlayHintRefreshParams, CancellationToken> handler
        ) => registry.AddHandler("workspace/inlayHint/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// @since 3.17.0
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnInlayHintRefresh(
            this ILanguageClientRegistry registry,
            Func<InlayHintRefreshParams, CancellationToken, Task> handler
        ) => registry.AddHandler("workspace/inlayHint/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// @since 3.17.0
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnInlayHintRefresh(
            this ILanguageClientRegistry registry,
            Action<InlayHintRefreshParams, InlayHintWorkspaceClientCapabilities, CancellationToken> handler
        ) => registry.AddHandler("workspace/inlayHint/refresh", new LanguageProtocolDelegatingHandlers.NotificationCapability<InlayHintRefreshParams, InlayHintWorkspaceClientCapabilities>(HandlerAdapter<InlayHintWorkspaceClientCapabilities>.Adapt(handler)));

        /// <summary>
        /// @since 3.17.0
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnInlayHintRefresh(
            this ILanguageClientRegistry registry,
            Func<InlayHintRefreshParams, InlayHintWorkspaceClientCapabilities, CancellationToken, Task> handler
        ) => registry.AddHandler("workspace/inlayHint/refresh", new LanguageProtocolDelegatingHandlers.NotificationCapability<InlayHintRefreshParams, InlayHintWorkspaceClientCapabilities>(HandlerAdapter<InlayHintWorkspaceClientCapabilities>.Adapt(handler)));



        /// <summary>
        /// @since 3.17.0
        /// </summary>
        ///
        /// <param name="mediator"></param>
        /// <param name="request"></param>
        public static void SendInlayHintRefresh(this IWorkspaceLanguageServer mediator, InlayHintRefreshParams request) => mediator.SendNotification(request);


        /// <summary>
        /// @since 3.17.0
        /// </summary>
        ///
        /// <param name="mediator"></param>
        /// <param name="request"></param>
        public static void SendInlayHintRefresh(this ILanguageServer mediator, InlayHintRefreshParams request) => mediator.SendNotification(request);
    }
}
