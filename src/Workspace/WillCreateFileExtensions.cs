/*
 * Lets a language server answer the "workspace/willCreateFiles" request and lets a client send it
 * and await the reply. Each OnWillCreateFile overload adapts its handler and the optional
 * registration-options callback, and wraps them in a delegating Request handler whose response
 * type is WorkspaceEdit. It adds that handler to the registry under the method name and returns
 * the registry for chaining. The RequestWillCreateFile methods send WillCreateFileParams and
 * return a Task that yields the server's WorkspaceEdit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Workspace
{
    [ExcludeFromCodeCoverage]
    public static class WillCreateFileExtensions
    {
        /// <summary>
        /// Unlike the didCreate notification, every handler here must return
        /// Task&lt;WorkspaceEdit&gt;, because the request expects a response; none of the overloads
        /// accepts a synchronous callback. The method-name string must stay identical across all
        /// three overloads.
        /// </summary>
        public static ILanguageServerRegistry OnWillCreateFile(
            this ILanguageServerRegistry registry,
            Func<WillCreateFileParams, Task<WorkspaceEdit>> handler, RegistrationOptionsDelegate<WillCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>? registrationOptions
        ) =>
            registry.AddHandler(
                "workspace/willCreateFiles",
                new LanguageProtocolDelegatingHandlers.Request<WillCreateFileParams, WorkspaceEdit, WillCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler), RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                ), null
            );

        /// <summary>
        /// Adds a CancellationToken so the handler can stop early.
        /// </summary>
        public static ILanguageServerRegistry OnWillCreateFile(
            this ILanguageServerRegistry registry,
            Func<WillCreateFileParams, CancellationToken, Task<WorkspaceEdit>> handler, RegistrationOptionsDelegate<WillCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>? registrationOptions
        ) =>
            registry.AddHandler(
                "workspace/willCreateFiles",
                new LanguageProtocolDelegatingHandlers.Request<WillCreateFileParams, WorkspaceEdit, WillCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler), RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                ), null
            );

        /// <summary>
        /// Also gives the handler the client's file-operation capabilities.
        /// </summary>
        public static ILanguageServerRegistry OnWillCreateFile(
            this ILanguageServerRegistry registry,
            Func<WillCreateFileParams, FileOperationsWorkspaceClientCapabilities, CancellationToken, Task<WorkspaceEdit>> handler, RegistrationOptionsDelegate<WillCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>? registrationOptions
        ) =>
            registry.AddHandler(
                "workspace/willCreateFiles",
                new LanguageProtocolDelegatingHandlers.Request<WillCreateFileParams, WorkspaceEdit, WillCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler), RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                ), null
            );

        /// <summary>
        /// cancellationToken defaults to none, so the request can be cancelled only if the caller
        /// passes a token; the token is forwarded to SendRequest unchanged.
        /// </summary>
        public static Task<WorkspaceEdit> RequestWillCreateFile(this IWorkspaceLanguageClient mediator, WillCreateFileParams request, CancellationToken cancellationToken = default) => mediator.SendRequest(request, cancellationToken);

        /// <summary>
        /// Same request through the general ILanguageClient interface.
        /// </summary>
        public static Task<WorkspaceEdit> RequestWillCreateFile(this ILanguageClient mediator, WillCreateFileParams request, CancellationToken cancellationToken = default) => mediator.SendRequest(request, cancellationToken);
    }
}
