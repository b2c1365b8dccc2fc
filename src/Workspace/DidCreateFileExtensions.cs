/*
 * Lets a language server subscribe to the "workspace/didCreateFiles" notification and lets a
 * client send it. Each OnDidCreateFile overload takes a different handler shape and adapts it with
 * HandlerAdapter. It adapts the optional registration-options callback with RegistrationAdapter
 * and wraps both in a delegating Notification handler. That handler is added to the registry under
 * the method name, and the registry is returned so calls can be chained. The two DidCreateFile
 * methods are the sending side: they pass DidCreateFileParams to SendNotification and expect no
 * reply.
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
    /// <summary>
    /// The attribute keeps these thin forwarding wrappers out of code-coverage measurement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DidCreateFileExtensions
    {
        /// <summary>
        /// This is the simplest shape, a synchronous callback that sees only the params. The
        /// method-name string is repeated in all six overloads, so any change to it must be made in
        /// every one or they will stop listening to the same notification. The trailing null is
        /// passed through to AddHandler as its third argument.
        /// </summary>
        public static ILanguageServerRegistry OnDidCreateFile(
            this ILanguageServerRegistry registry,
            Action<DidCreateFileParams> handler, RegistrationOptionsDelegate<DidCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>? registrationOptions
        ) =>
            registry.AddHandler(
                "workspace/didCreateFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidCreateFileParams, DidCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler), RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                ), null
            );

        /// <summary>
        /// Async variant without a token: HandlerAdapter.Adapt is chosen by the delegate's type, so
        /// the same Notification wrapper serves both synchronous and Task-returning callbacks.
        /// </summary>
        public static ILanguageServerRegistry OnDidCreateFile(
            this ILanguageServerRegistry registry,
            Func<DidCreateFileParams, Task> handler, RegistrationOptionsDelegate<DidCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>? registrationOptions
        ) =>
            registry.AddHandler(
                "workspace/didCreateFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidCreateFileParams, DidCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler), RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                ), null
            );

        /// <summary>
        /// Adds a CancellationToken so a synchronous callback can check for cancellation while it
        /// runs.
        /// </summary>
        public static ILanguageServerRegistry OnDidCreateFile(
            this ILanguageServerRegistry registry,
            Action<DidCreateFileParams, CancellationToken> handler, RegistrationOptionsDelegate<DidCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>? registrationOptions
        ) =>
            registry.AddHandler(
                "workspace/didCreateFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidCreateFileParams, DidCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler), RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                ), null
            );

        /// <summary>
        /// Async callback with a token; registration is otherwise identical to the overloads above.
        /// </summary>
        public static ILanguageServerRegistry OnDidCreateFile(
            this ILanguageServerRegistry registry,
            Func<DidCreateFileParams, CancellationToken, Task> handler, RegistrationOptionsDelegate<DidCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>? registrationOptions
        ) =>
            registry.AddHandler(
                "workspace/didCreateFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidCreateFileParams, DidCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler), RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                ), null
            );

        /// <summary>
        /// This overload and the next also hand the handler the client's
        /// FileOperationsWorkspaceClientCapabilities, the same type the registration-options
        /// delegate is parameterised on.
        /// </summary>
        public static ILanguageServerRegistry OnDidCreateFile(
            this ILanguageServerRegistry registry,
            Action<DidCreateFileParams, FileOperationsWorkspaceClientCapabilities, CancellationToken> handler, RegistrationOptionsDelegate<DidCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>? registrationOptions
        ) =>
            registry.AddHandler(
                "workspace/didCreateFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidCreateFileParams, DidCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler), RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                ), null
            );

        /// <summary>
        /// Async form of the capability-aware overload.
        /// </summary>
        public static ILanguageServerRegistry OnDidCreateFile(
            this ILanguageServerRegistry registry,
            Func<DidCreateFileParams, FileOperationsWorkspaceClientCapabilities, CancellationToken, Task> handler, RegistrationOptionsDelegate<DidCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>? registrationOptions
        ) =>
            registry.AddHandler(
                "workspace/didCreateFiles",
                new LanguageProtocolDelegatingHandlers.Notification<DidCreateFileParams, DidCreateFileRegistrationOptions, FileOperationsWorkspaceClientCapabilities>(
                    HandlerAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(handler), RegistrationAdapter<FileOperationsWorkspaceClientCapabilities>.Adapt(registrationOptions)
                ), null
            );

        /// <summary>
        /// Client-side sender on the workspace-scoped client; it returns void because a
        /// notification gets no response, so the caller learns nothing about whether any server
        /// handled it.
        /// </summary>
        public static void DidCreateFile(this IWorkspaceLanguageClient mediator, DidCreateFileParams request) => mediator.SendNotification(request);

        /// <summary>
        /// Same send through the general ILanguageClient, for callers that hold that interface
        /// instead of the workspace one.
        /// </summary>
        public static void DidCreateFile(this ILanguageClient mediator, DidCreateFileParams request) => mediator.SendNotification(request);
    }
}
