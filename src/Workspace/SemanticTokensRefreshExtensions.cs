/*
 * Registers editor-side handlers for "workspace/semanticTokens/refresh" and sends
 * SemanticTokensRefreshParams from the server. The six On overloads accept different delegate
 * shapes and all register under one method string. Four overloads use NotificationHandler.For. The
 * two that also take SemanticTokensWorkspaceCapability go through HandlerAdapter and
 * NotificationCapability. The two Send overloads differ only in the server interface they extend.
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
    /// ExcludeFromCodeCoverage removes this class from coverage reports.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SemanticTokensRefreshExtensions
    {
        /// <summary>
        /// With a plain Action the handler gets only the params: no token and no capability object.
        /// </summary>
        public static ILanguageClientRegistry OnSemanticTokensRefresh(
            this ILanguageClientRegistry registry,
            Action<SemanticTokensRefreshParams> handler
        ) => registry.AddHandler("workspace/semanticTokens/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// When given an async lambda, C# chooses this overload over the Action one because the
        /// lambda's inferred return type is Task, so the task is handed to the wrapper.
        /// </summary>
        public static ILanguageClientRegistry OnSemanticTokensRefresh(
            this ILanguageClientRegistry registry,
            Func<SemanticTokensRefreshParams, Task> handler
        ) => registry.AddHandler("workspace/semanticTokens/refresh", NotificationHandler.For(handler));

        public static ILanguageClientRegistry OnSemanticTokensRefresh(
            this ILanguageClientRegistry registry,
            Action<SemanticTokensRefreshParams, CancellationToken> handler
        ) => registry.AddHandler("workspace/semanticTokens/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// Task-returning form that also receives a CancellationToken to pass into awaited work.
        /// </summary>
        public static ILanguageClientRegistry OnSemanticTokensRefresh(
            this ILanguageClientRegistry registry,
            Func<SemanticTokensRefreshParams, CancellationToken, Task> handler
        ) => registry.AddHandler("workspace/semanticTokens/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// Passes SemanticTokensWorkspaceCapability to the handler as well; the delegate is adapted
        /// by HandlerAdapter and wrapped in NotificationCapability before AddHandler.
        /// </summary>
        public static ILanguageClientRegistry OnSemanticTokensRefresh(
            this ILanguageClientRegistry registry,
            Action<SemanticTokensRefreshParams, SemanticTokensWorkspaceCapability, CancellationToken> handler
        ) => registry.AddHandler("workspace/semanticTokens/refresh", new LanguageProtocolDelegatingHandlers.NotificationCapability<SemanticTokensRefreshParams, SemanticTokensWorkspaceCapability>(HandlerAdapter<SemanticTokensWorkspaceCapability>.Adapt<SemanticTokensRefreshParams>(handler)));

        public static ILanguageClientRegistry OnSemanticTokensRefresh(
            this ILanguageClientRegistry registry,
            Func<SemanticTokensRefreshParams, SemanticTokensWorkspaceCapability, CancellationToken, Task> handler
        ) => registry.AddHandler("workspace/semanticTokens/refresh", new LanguageProtocolDelegatingHandlers.NotificationCapability<SemanticTokensRefreshParams, SemanticTokensWorkspaceCapability>(HandlerAdapter<SemanticTokensWorkspaceCapability>.Adapt<SemanticTokensRefreshParams>(handler)));
        /// <summary>
        /// The params object is the only thing given to SendNotification; nothing here names the
        /// method or awaits a reply.
        /// </summary>
        public static void SendSemanticTokensRefresh(this IWorkspaceLanguageServer mediator, SemanticTokensRefreshParams request)
        {
            mediator.SendNotification(request);
        }
        /// <summary>
        /// ILanguageServer overload with the identical forwarding call, so callers holding that
        /// interface need no cast.
        /// </summary>
        public static void SendSemanticTokensRefresh(this ILanguageServer mediator, SemanticTokensRefreshParams request)
        {
            mediator.SendNotification(request);
        }
    }
}
