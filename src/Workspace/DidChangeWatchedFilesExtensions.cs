/*
 * Registers server-side handlers for the workspace/didChangeWatchedFiles notification and sends
 * that notification from a client. Unlike the configuration extensions, every
 * OnDidChangeWatchedFiles overload requires a registration-options delegate. Each overload builds
 * the same Notification wrapper from two adapted pieces: the handler goes through HandlerAdapter
 * and the options delegate through RegistrationAdapter, both keyed on
 * DidChangeWatchedFilesCapability. The six overloads differ only in the handler's shape, and each
 * returns the registry for chaining. The two DidChangeWatchedFiles methods pass a params object to
 * SendNotification.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;
using OmniSharp.Extensions.LanguageServer.Protocol.Workspace;

// ReSharper disable once CheckNamespace
namespace OmniSharp.Extensions.LanguageServer.Protocol.Workspace
{

    /// <summary>
    /// Excluded from coverage measurement; every member forwards to a registry or client call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DidChangeWatchedFilesExtensions
    {
        /// <summary>
        /// This is the simplest shape, a synchronous handler that receives neither a cancellation
        /// token nor the capability.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeWatchedFiles(
            this ILanguageServerRegistry registry, Action<DidChangeWatchedFilesParams> handler,
            RegistrationOptionsDelegate<DidChangeWatchedFilesRegistrationOptions, DidChangeWatchedFilesCapability> registrationOptions
        )
        {
            // The Notification wrapper takes three type arguments: params, registration options
            // and capability. The adapters make each handler shape and the options delegate fit
            // it, so this body stays identical across all six overloads.
            return registry.AddHandler(
                "workspace/didChangeWatchedFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidChangeWatchedFilesParams, DidChangeWatchedFilesRegistrationOptions, DidChangeWatchedFilesCapability>(
                    HandlerAdapter<DidChangeWatchedFilesCapability>.Adapt(handler),
                    RegistrationAdapter<DidChangeWatchedFilesCapability>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// Task-returning variant of the params-only handler.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeWatchedFiles(
            this ILanguageServerRegistry registry, Func<DidChangeWatchedFilesParams, Task> handler,
            RegistrationOptionsDelegate<DidChangeWatchedFilesRegistrationOptions, DidChangeWatchedFilesCapability> registrationOptions
        )
        {
            // C# overload resolution picks the HandlerAdapter.Adapt overload from the handler's
            // delegate type; nothing else differs from the other bodies.
            return registry.AddHandler(
                "workspace/didChangeWatchedFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidChangeWatchedFilesParams, DidChangeWatchedFilesRegistrationOptions, DidChangeWatchedFilesCapability>(
                    HandlerAdapter<DidChangeWatchedFilesCapability>.Adapt(handler),
                    RegistrationAdapter<DidChangeWatchedFilesCapability>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// Synchronous handler that also takes a CancellationToken.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeWatchedFiles(
            this ILanguageServerRegistry registry, Action<DidChangeWatchedFilesParams, CancellationToken> handler,
            RegistrationOptionsDelegate<DidChangeWatchedFilesRegistrationOptions, DidChangeWatchedFilesCapability> registrationOptions
        )
        {
            return registry.AddHandler(
                "workspace/didChangeWatchedFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidChangeWatchedFilesParams, DidChangeWatchedFilesRegistrationOptions, DidChangeWatchedFilesCapability>(
                    HandlerAdapter<DidChangeWatchedFilesCapability>.Adapt(handler),
                    RegistrationAdapter<DidChangeWatchedFilesCapability>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// Asynchronous handler that takes the params and a CancellationToken.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeWatchedFiles(
            this ILanguageServerRegistry registry, Func<DidChangeWatchedFilesParams, CancellationToken, Task> handler,
            RegistrationOptionsDelegate<DidChangeWatchedFilesRegistrationOptions, DidChangeWatchedFilesCapability> registrationOptions
        )
        {
            return registry.AddHandler(
                "workspace/didChangeWatchedFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidChangeWatchedFilesParams, DidChangeWatchedFilesRegistrationOptions, DidChangeWatchedFilesCapability>(
                    HandlerAdapter<DidChangeWatchedFilesCapability>.Adapt(handler),
                    RegistrationAdapter<DidChangeWatchedFilesCapability>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// Synchronous handler that is also given the client's DidChangeWatchedFilesCapability, the
        /// same type the registration-options delegate is keyed on.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeWatchedFiles(
            this ILanguageServerRegistry registry, Action<DidChangeWatchedFilesParams, DidChangeWatchedFilesCapability, CancellationToken> handler,
            RegistrationOptionsDelegate<DidChangeWatchedFilesRegistrationOptions, DidChangeWatchedFilesCapability> registrationOptions
        )
        {
            return registry.AddHandler(
                "workspace/didChangeWatchedFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidChangeWatchedFilesParams, DidChangeWatchedFilesRegistrationOptions, DidChangeWatchedFilesCapability>(
                    HandlerAdapter<DidChangeWatchedFilesCapability>.Adapt(handler),
                    RegistrationAdapter<DidChangeWatchedFilesCapability>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// Asynchronous form that takes the params, the capability and the token.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeWatchedFiles(
            this ILanguageServerRegistry registry, Func<DidChangeWatchedFilesParams, DidChangeWatchedFilesCapability, CancellationToken, Task> handler,
            RegistrationOptionsDelegate<DidChangeWatchedFilesRegistrationOptions, DidChangeWatchedFilesCapability> registrationOptions
        )
        {
            // The method name string is repeated literally in every overload. All six must stay
            // identical, or some handler shapes would register under a different notification.
            return registry.AddHandler(
                "workspace/didChangeWatchedFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidChangeWatchedFilesParams, DidChangeWatchedFilesRegistrationOptions, DidChangeWatchedFilesCapability>(
                    HandlerAdapter<DidChangeWatchedFilesCapability>.Adapt(handler),
                    RegistrationAdapter<DidChangeWatchedFilesCapability>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// Sends without waiting: the void return means no task or result is handed back to the
        /// caller.
        /// </summary>
        public static void DidChangeWatchedFiles(this IWorkspaceLanguageClient mediator, DidChangeWatchedFilesParams request)
        {
            mediator.SendNotification(request);
        }

        /// <summary>
        /// Does the same forwarding for callers that hold a general ILanguageClient.
        /// </summary>
        public static void DidChangeWatchedFiles(this ILanguageClient mediator, DidChangeWatchedFilesParams request)
        {
            mediator.SendNotification(request);
        }
    }
}
