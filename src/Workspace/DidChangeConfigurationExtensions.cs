/*
 * Registers server-side handlers for the workspace/didChangeConfiguration notification and sends
 * that notification from the client side. Six OnDidChangeConfiguration overloads accept handlers
 * of different shapes: synchronous or Task-returning, with or without a cancellation token or the
 * client capability. Each one adds a single handler to the registry under the same method name and
 * returns the registry, so registrations can be chained. Two DidChangeConfiguration methods
 * forward a params object to SendNotification on a client.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;
using OmniSharp.Extensions.LanguageServer.Protocol.Workspace;

// ReSharper disable once CheckNamespace
namespace OmniSharp.Extensions.LanguageServer.Protocol.Workspace
{
    /// <summary>
    /// Kept out of coverage measurement; every member is a thin overload that forwards to a
    /// registry or client call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DidChangeConfigurationExtensions
    {
        public static ILanguageServerRegistry OnDidChangeConfiguration(
            this ILanguageServerRegistry registry, Action<DidChangeConfigurationParams> handler
        )
        {
            // The method name string must match what the client sends. These four plain-handler
            // overloads go through NotificationHandler.For and take no registration options,
            // unlike the watched-files extensions.
            return registry.AddHandler(
                "workspace/didChangeConfiguration",
                NotificationHandler.For(handler)
            );
        }

        /// <summary>
        /// Which NotificationHandler.For overload is chosen depends on the handler's delegate type;
        /// the body is otherwise the same as the synchronous variant.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeConfiguration(
            this ILanguageServerRegistry registry, Func<DidChangeConfigurationParams, Task> handler
        )
        {
            return registry.AddHandler(
                "workspace/didChangeConfiguration",
                NotificationHandler.For(handler)
            );
        }

        public static ILanguageServerRegistry OnDidChangeConfiguration(
            this ILanguageServerRegistry registry, Action<DidChangeConfigurationParams, CancellationToken> handler
        )
        {
            return registry.AddHandler(
                "workspace/didChangeConfiguration",
                NotificationHandler.For(handler)
            );
        }

        public static ILanguageServerRegistry OnDidChangeConfiguration(
            this ILanguageServerRegistry registry, Func<DidChangeConfigurationParams, CancellationToken, Task> handler
        )
        {
            return registry.AddHandler(
                "workspace/didChangeConfiguration",
                NotificationHandler.For(handler)
            );
        }

        public static ILanguageServerRegistry OnDidChangeConfiguration(
            this ILanguageServerRegistry registry, Action<DidChangeConfigurationParams, DidChangeConfigurationCapability, CancellationToken> handler
        )
        {
            // A handler that wants the client's DidChangeConfigurationCapability is adapted first
            // and then wrapped in a NotificationCapability parameterised on that capability type,
            // instead of going through NotificationHandler.For.
            return registry.AddHandler(
                "workspace/didChangeConfiguration",
                new LanguageProtocolDelegatingHandlers.NotificationCapability<DidChangeConfigurationParams, DidChangeConfigurationCapability>(
                    HandlerAdapter<DidChangeConfigurationCapability>.Adapt(handler)
                )
            );
        }

        public static ILanguageServerRegistry OnDidChangeConfiguration(
            this ILanguageServerRegistry registry, Func<DidChangeConfigurationParams, DidChangeConfigurationCapability, CancellationToken, Task> handler
        )
        {
            return registry.AddHandler(
                "workspace/didChangeConfiguration",
                new LanguageProtocolDelegatingHandlers.NotificationCapability<DidChangeConfigurationParams, DidChangeConfigurationCapability>(
                    HandlerAdapter<DidChangeConfigurationCapability>.Adapt(handler)
                )
            );
        }

        /// <summary>
        /// Returns void, so the caller gets no task or result back, in keeping with a notification
        /// having no response.
        /// </summary>
        public static void DidChangeConfiguration(this IWorkspaceLanguageClient mediator, DidChangeConfigurationParams request)
        {
            mediator.SendNotification(request);
        }

        /// <summary>
        /// Does the same forwarding as the workspace-client overload, for callers that hold the
        /// general ILanguageClient.
        /// </summary>
        public static void DidChangeConfiguration(this ILanguageClient mediator, DidChangeConfigurationParams request)
        {
            mediator.SendNotification(request);
        }
    }
}
