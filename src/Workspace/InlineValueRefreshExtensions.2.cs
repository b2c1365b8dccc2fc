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
    /// Registration and send helpers for "workspace/inlineValue/refresh", marked in their summaries
    /// as added in protocol 3.17.0. Every registration overload must use the identical method
    /// string, because the client dispatches incoming messages by that name. If one overload used a
    /// different literal, handlers registered through it would never run. Four overloads take a
    /// synchronous or task-returning delegate, with or without a cancellation token, and wrap it
    /// with NotificationHandler.For. The two remaining overloads build a NotificationCapability
    /// typed on InlineValueWorkspaceClientCapabilities, so those handlers also receive that client
    /// capability object. Each registration returns the registry so calls can be chained. The send
    /// methods return void through SendNotification, so the server gets no confirmation that the
    /// client refreshed. They exist for both IWorkspaceLanguageServer and ILanguageServer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class InlineValueRefreshExtensions
    {
        /// <summary>
        /// @since 3.17.0
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnInlineValueRefresh(
            this ILanguageClientRegistry registry,
            Action<InlineValueRefreshParams> handler
        ) => registry.AddHandler("workspace/inlineValue/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// @since 3.17.0
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnInlineValueRefresh(
            this ILanguageClientRegistry registry,
            Func<InlineValueRefreshParams, Task> handler
        ) => registry.AddHandler("workspace/inlineValue/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// @since 3.17.0
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnInlineValueRefresh(
            this ILanguageClientRegistry registry,
            Action<InlineValueRefreshParams, CancellationToken> handler
        ) => registry.AddHandler("workspace/inlineValue/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// @since 3.17.0
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnInlineValueRefresh(
            this ILanguageClientRegistry registry,
            Func<InlineValueRefreshParams, CancellationToken, Task> handler
        ) => registry.AddHandler("workspace/inlineValue/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// @since 3.17.0
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnInlineValueRefresh(
            this ILanguageClientRegistry registry,
            Action<InlineValueRefreshParams, InlineValueWorkspaceClientCapabilities, CancellationToken> handler
        ) => registry.AddHandler("workspace/inlineValue/refresh", new LanguageProtocolDelegatingHandlers.NotificationCapability<InlineValueRefreshParams, InlineValueWorkspaceClientCapabilities>(HandlerAdapter<InlineValueWorkspaceClientCapabilities>.Adapt(handler)));

        /// <summary>
        /// @since 3.17.0
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnInlineValueRefresh(
            this ILanguageClientRegistry registry,
            Func<InlineValueRefreshParams, InlineValueWorkspaceClientCapabilities, CancellationToken, Task> handler
        ) => registry.AddHandler("workspace/inlineValue/refresh", new LanguageProtocolDelegatingHandlers.NotificationCapability<InlineValueRefreshParams, InlineValueWorkspaceClientCapabilities>(HandlerAdapter<InlineValueWorkspaceClientCapabilities>.Adapt(handler)));



        /// <summary>
        /// @since 3.17.0
        /// </summary>
        ///
        /// <param name="mediator"></param>
        /// <param name="request"></param>
        public static void SendInlineValueRefresh(this IWorkspaceLanguageServer mediator, InlineValueRefreshParams request) => mediator.SendNotification(request);


        /// <summary>
        /// @since 3.17.0
        /// </summary>
        ///
        /// <param name="mediator"></param>
        /// <param name="request"></param>
        public static void SendInlineValueRefresh(this ILanguageServer mediator, InlineValueRefreshParams request) => mediator.SendNotification(request);
    }
}
