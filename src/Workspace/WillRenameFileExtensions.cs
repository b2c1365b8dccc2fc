/*
 * Lets a language server answer the workspace/willRenameFiles request and lets a client ask it.
 * Unlike the notification for completed renames, this is a request. Each OnWillRenameFile overload
 * wraps its handler in a Request delegating handler whose result is a WorkspaceEdit, and the
 * handler may return null when it has no edit to offer. RequestWillRenameFile sends the parameters
 * and returns a task that completes with the server's edit, or null.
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

namespace OmniSharp.Extensions.LanguageServer.Protocol.Workspace
{
    /// <summary>
    /// Excluded from coverage measurement; every method is a one-call forward.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class WillRenameFileExtensions
    {
        /// <summary>
        /// The handler's Task&lt;WorkspaceEdit?&gt; result becomes the response, and a null result
        /// means no changes. The registrationOptions callback builds the registration options from
        /// the client's file-operation capabilities.
        /// </summary>
        public static ILanguageServerRegistry OnWillRenameFile(
            this ILanguageServerRegistry registry,
            Func<WillRenameFileParams, Task<WorkspaceEdit?>> handler,
            RegistrationOptionsDelegate<WillRenameFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>
                registrationOptions
        )
        {
            // The method name must match the client's willRenameFiles request exactly, or the
            // handler never runs.
            return registry.AddHandler(
                "workspace/willRenameFiles",
                new LanguageProtocolDelegatingHandlers.Request<WillRenameFileParams, WorkspaceEdit,
                    WillRenameFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// Adds a CancellationToken so the handler can abandon its work when the request is
        /// cancelled.
        /// </summary>
        public static ILanguageServerRegistry OnWillRenameFile(
            this ILanguageServerRegistry registry,
            Func<WillRenameFileParams, CancellationToken, Task<WorkspaceEdit?>> handler,
            RegistrationOptionsDelegate<WillRenameFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>
                registrationOptions
        )
        {
            return registry.AddHandler(
                "workspace/willRenameFiles",
                new LanguageProtocolDelegatingHandlers.Request<WillRenameFileParams, WorkspaceEdit,
                    WillRenameFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// Also passes the client's capabilities, so the returned edit can depend on what the
        /// client supports.
        /// </summary>
        public static ILanguageServerRegistry OnWillRenameFile(
            this ILanguageServerRegistry registry,
            Func<WillRenameFileParams, FileOperationsWorkspaceClientCapabilities, CancellationToken, Task<WorkspaceEdit?>>
                handler,
            RegistrationOptionsDelegate<WillRenameFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>
                registrationOptions
        )
        {
            return registry.AddHandler(
                "workspace/willRenameFiles",
                new LanguageProtocolDelegatingHandlers.Request<WillRenameFileParams, WorkspaceEdit,
                    WillRenameFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler),
                    RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                )
            );
        }

        /// <summary>
        /// Client side: with the default cancellation token, the request cannot be cancelled from
        /// here. Awaiting the task yields the server's edit, or null; this method does not apply
        /// the edit, so that is left to the caller.
        /// </summary>
        public static Task<WorkspaceEdit?> RequestWillRenameFile(
            this IWorkspaceLanguageClient mediator, WillRenameFileParams request,
            CancellationToken cancellationToken = default
        )
        {
            return mediator.SendRequest(request, cancellationToken);
        }

        /// <summary>
        /// Same request through ILanguageClient, for callers holding that interface.
        /// </summary>
        public static Task<WorkspaceEdit?> RequestWillRenameFile(
            this ILanguageClient mediator, WillRenameFileParams request,
            CancellationToken cancellationToken = default
        )
        {
            return mediator.SendRequest(request, cancellationToken);
        }
    }
}
