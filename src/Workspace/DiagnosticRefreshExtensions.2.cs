#pragma warning disable CS0105, IDE0005 // https://github.com/dotnet/roslyn/issues/42501
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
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
    [ExcludeFromCodeCoverage]
    public static class DiagnosticRefreshExtensions
    {
        /// <summary>
        /// The `workspace/diagnostic/refresh` request is sent from the server to the client.Servers can use it to ask clients
        /// to refresh all needed document and workspace diagnostics.
        /// 
        /// This is useful if a server detects a project wide configuration change which requires a re-calculation of all diagnostics.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnDiagnosticRefresh(
            this ILanguageClientRegistry registry,
            Action<DiagnosticRefreshParams> handler
        ) => registry.AddHandler("workspace/diagnostic/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// The `workspace/diagnostic/refresh` request is sent from the server to the client.Servers can use it to ask clients
        /// to refresh all needed document and workspace diagnostics.
        /// 
        /// This is useful if a server detects a project wide configuration change which requires a re-calculation of all diagnostics.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnDiagnosticRefresh(
            this ILanguageClientRegistry registry,
            Func<DiagnosticRefreshParams, Task> handler
        ) => registry.AddHandler("workspace/diagnostic/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// The `workspace/diagnostic/refresh` request is sent from the server to the client.Servers can use it to ask clients
        /// to refresh all needed document and workspace diagnostics.
        /// 
        /// This is useful if a server detects a project wide configuration change which requires a re-calculation of all diagnostics.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnDiagnosticRefresh(
            this ILanguageClientRegistry registry,
            Action<DiagnosticRefreshParams, CancellationToken> handler
        ) => registry.AddHandler("workspace/diagnostic/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// The `workspace/diagnostic/refresh` request is sent from the server to the client.Servers can use it to ask clients
        /// to refresh all needed document and workspace diagnostics.
        /// 
        /// This is useful if a server detects a project wide configuration change which requires a re-calculation of all diagnostics.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnDiagnosticRefresh(
            this ILanguageClientRegistry registry,
            Func<DiagnosticRefreshParams, CancellationToken, Task> handler
        ) => registry.AddHandler("workspace/diagnostic/refresh", NotificationHandler.For(handler));

        /// <summary>
        /// The `workspace/diagnostic/refresh` request is sent from the server to the client.Servers can use it to ask clients
        /// to refresh all needed document and workspace diagnostics.
        /// 
        /// This is useful if a server detects a project wide configuration change which requires a re-calculation of all diagnostics.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnDiagnosticRefresh(
            this ILanguageClientRegistry registry,
            Action<DiagnosticRefreshParams, CodeLensWorkspaceClientCapabilities, CancellationToken> handler
        ) => registry.AddHandler("workspace/diagnostic/refresh", new LanguageProtocolDelegatingHandlers.NotificationCapability<DiagnosticRefreshParams, CodeLensWorkspaceClientCapabilities>(HandlerAdapter<CodeLensWorkspaceClientCapabilities>.Adapt(handler)));

        /// <summary>
        /// The `workspace/diagnostic/refresh` request is sent from the server to the client.Servers can use it to ask clients
        /// to refresh all needed document and workspace diagnostics.
        /// 
        /// This is useful if a server detects a project wide configuration change which requires a re-calculation of all diagnostics.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageClientRegistry OnDiagnosticRefresh(
            this ILanguageClientRegistry registry,
            Func<DiagnosticRefreshParams, CodeLensWorkspaceClientCapabilities, CancellationToken, Task> handler
        ) => registry.AddHandler("workspace/diagnostic/refresh", new LanguageProtocolDelegatingHandlers.NotificationCapability<DiagnosticRefreshParams, CodeLensWorkspaceClientCapabilities>(HandlerAdapter<CodeLensWorkspaceClientCapabilities>.Adapt(handler)));



        /// <summary>
        /// The `workspace/diagnostic/refresh` request is sent from the server to the client.Servers can use it to ask clients
        /// to refresh all needed document and workspace diagnostics.
        /// 
        /// This is useful if a server detects a project wide configuration change which requires a re-calculation of all diagnostics.
        /// </summary>
        ///
        /// <param name="mediator"></param>
        /// <param name="request"></param>
        public static void SendDiagnosticRefresh(this IWorkspaceLanguageServer mediator, DiagnosticRefreshParams request) => mediator.SendNotification(request);


        /// <summary>
        /// The `workspace/diagnostic/refresh` request is sent from the server to the client.Servers can use it to ask clients
        /// to refresh all needed document and workspace diagnostics.
        /// 
        /// This is useful if a server detects a project wide configuration change which requires a re-calculation of all diagnostics.
        /// </summary>
        ///
        /// <param name="mediator"></param>
        /// <param name="request"></param>
        public static void SendDiagnosticRefresh(this ILanguageServer mediator, DiagnosticRefreshParams request) => mediator.SendNotification(request);
    }
}
