/*
 * Lets a language server subscribe to the workspace/didRenameFiles notification and lets a client
 * send it. Each OnDidRenameFile overload takes a handler of a different delegate shape and passes
 * it through HandlerAdapter.Adapt. It passes the options callback through
 * RegistrationAdapter.Adapt, wraps both in a Notification delegating handler and adds that to the
 * registry under the same method name. The two DidRenameFile methods are the sending side: they
 * push the parameters out as a notification and wait for no reply.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;
using OmniSharp.Extensions.LanguageServer.Protocol.Workspace;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Workspace
{
    /// <summary>
    /// Coverage tools skip this class; every member only forwards to a registry or client call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DidRenameFileExtensions
    {
        /// <summary>
        /// Simplest shape: a synchronous handler that sees only the rename parameters. The
        /// registrationOptions callback receives the client's file-operation capabilities and
        /// builds the options sent with the registration.
        /// </summary>
        public static ILanguageServerRegistry OnDidRenameFile(
            this ILanguageServerRegistry registry,
            Action<DidRenameFileParams> handler,
            RegistrationOptionsDelegate<DidRenameFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>
                registrationOptions
        )
        {
            // The method name string must match the one the client sends exactly; any other
            // spelling registers a handler that is never called. The registry returned by
            // AddHandler is passed back so registrations can be chained.
            return registry.AddHandler(
                "workspace/didRenameFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidRenameFileParams, DidRenameFileRegistrationOptions,
                    FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// Asynchronous form of the handler above. The Adapt overload picked depends only on the
        /// delegate type, so the same Notification constructor serves every handler shape.
        /// </summary>
        public static ILanguageServerRegistry OnDidRenameFile(
            this ILanguageServerRegistry registry,
            Func<DidRenameFileParams, Task> handler,
            RegistrationOptionsDelegate<DidRenameFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>
                registrationOptions
        )
        {
            return registry.AddHandler(
                "workspace/didRenameFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidRenameFileParams, DidRenameFileRegistrationOptions,
                    FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// The handler also receives a CancellationToken, which it can check so that long work
        /// stops early.
        /// </summary>
        public static ILanguageServerRegistry OnDidRenameFile(
            this ILanguageServerRegistry registry,
            Action<DidRenameFileParams, System.Threading.CancellationToken> handler,
            RegistrationOptionsDelegate<DidRenameFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>
                registrationOptions
        )
        {
            return registry.AddHandler(
                "workspace/didRenameFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidRenameFileParams, DidRenameFileRegistrationOptions,
                    FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// Asynchronous, cancellable form; it is registered the same way as the other overloads.
        /// </summary>
        public static ILanguageServerRegistry OnDidRenameFile(
            this ILanguageServerRegistry registry,
            Func<DidRenameFileParams, System.Threading.CancellationToken, Task> handler,
            RegistrationOptionsDelegate<DidRenameFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>
                registrationOptions
        )
        {
            return registry.AddHandler(
                "workspace/didRenameFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidRenameFileParams, DidRenameFileRegistrationOptions,
                    FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// The handler also receives the client's FileOperationsWorkspaceClientCapabilities, so it
        /// can vary its behaviour by what the client reported. It receives the cancellation token
        /// as well.
        /// </summary>
        public static ILanguageServerRegistry OnDidRenameFile(
            this ILanguageServerRegistry registry,
            Action<DidRenameFileParams, FileOperationsWorkspaceClientCapabilities, System.Threading.CancellationToken>
                handler,
            RegistrationOptionsDelegate<DidRenameFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>
                registrationOptions
        )
        {
            return registry.AddHandler(
                "workspace/didRenameFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidRenameFileParams, DidRenameFileRegistrationOptions,
                    FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// Asynchronous counterpart of the capability-aware overload, and the richest of the six
        /// handler shapes.
        /// </summary>
        public static ILanguageServerRegistry OnDidRenameFile(
            this ILanguageServerRegistry registry,
            Func<DidRenameFileParams, FileOperationsWorkspaceClientCapabilities, System.Threading.CancellationToken, Task>
                handler,
            RegistrationOptionsDelegate<DidRenameFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>
                registrationOptions
        )
        {
            return registry.AddHandler(
                "workspace/didRenameFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidRenameFileParams, DidRenameFileRegistrationOptions,
                    FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// Client side: sends the rename parameters to the server as a notification. It returns
        /// void because a notification has no response, so nothing confirms that the server handled
        /// it.
        /// </summary>
        public static void DidRenameFile(this IWorkspaceLanguageClient mediator, DidRenameFileParams request)
        {
            mediator.SendNotification(request);
        }

        /// <summary>
        /// Same send for an ILanguageClient, so callers holding either interface can notify the
        /// server.
        /// </summary>
        public static void DidRenameFile(this ILanguageClient mediator, DidRenameFileParams request)
        {
            mediator.SendNotification(request);
        }
    }
}
