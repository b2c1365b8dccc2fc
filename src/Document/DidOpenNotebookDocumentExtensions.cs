/*
 * Registers server-side handlers for the notebookDocument/didOpen notification, and lets a client
 * send it. The registry overloads differ only in the handler delegate they accept: params alone,
 * params plus a CancellationToken, or params plus client capabilities and a token, each in a
 * synchronous and an async form. Each overload adapts its delegate with HandlerAdapter and its
 * optional options delegate with RegistrationAdapter. It then wraps both in a Notification that
 * AddHandler stores under the didOpen method string. The two client methods forward the params to
 * SendNotification and expect nothing back.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Document;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;
using MediatR;
// ReSharper disable RedundantUsingDirective
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using OmniSharp.Extensions.LanguageServer.Protocol;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document
{
    /// <summary>
    /// Coverage tooling skips this class; each member only forwards to AddHandler or
    /// SendNotification.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DidOpenNotebookDocumentExtensions
    {
        /// <summary>
        /// Synchronous handler that receives just the open params. The adapter wraps it into the
        /// delegate type the Notification expects, and a null registrationOptions is forwarded as
        /// it is.
        /// </summary>
        public static ILanguageServerRegistry OnDidOpenNotebookDocument(
            this ILanguageServerRegistry registry,
            Action<DidOpenNotebookDocumentParams> handler,
            RegistrationOptionsDelegate<NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "notebookDocument/didOpen",
            new LanguageProtocolDelegatingHandlers.Notification<DidOpenNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
                HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(handler),
                RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Async params-only handler. The method string here must stay "notebookDocument/didOpen"
        /// in all six overloads, or the overloads would register under different names.
        /// </summary>
        public static ILanguageServerRegistry OnDidOpenNotebookDocument(
            this ILanguageServerRegistry registry,
            Func<DidOpenNotebookDocumentParams, Task> handler,
            RegistrationOptionsDelegate<NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "notebookDocument/didOpen",
            new LanguageProtocolDelegatingHandlers.Notification<DidOpenNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
                HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(handler),
                RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Synchronous handler that also gets the dispatch CancellationToken through the adapted
        /// delegate.
        /// </summary>
        public static ILanguageServerRegistry OnDidOpenNotebookDocument(
            this ILanguageServerRegistry registry,
            Action<DidOpenNotebookDocumentParams, CancellationToken> handler,
            RegistrationOptionsDelegate<NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "notebookDocument/didOpen",
            new LanguageProtocolDelegatingHandlers.Notification<DidOpenNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
                HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(handler),
                RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Async handler with a CancellationToken, for open handling that awaits other work.
        /// </summary>
        public static ILanguageServerRegistry OnDidOpenNotebookDocument(
            this ILanguageServerRegistry registry,
            Func<DidOpenNotebookDocumentParams, CancellationToken, Task> handler,
            RegistrationOptionsDelegate<NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "notebookDocument/didOpen",
            new LanguageProtocolDelegatingHandlers.Notification<DidOpenNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
                HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(handler),
                RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Synchronous handler given NotebookDocumentSyncClientCapabilities as its second argument.
        /// The same type parameter drives both adapters and the Notification.
        /// </summary>
        public static ILanguageServerRegistry OnDidOpenNotebookDocument(
            this ILanguageServerRegistry registry,
            Action<DidOpenNotebookDocumentParams, NotebookDocumentSyncClientCapabilities, CancellationToken> handler,
            RegistrationOptionsDelegate<NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "notebookDocument/didOpen",
            new LanguageProtocolDelegatingHandlers.Notification<DidOpenNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
                HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(handler),
                RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Async handler receiving the params, the client capabilities and the token; every other
        /// overload is a narrower form of this shape.
        /// </summary>
        public static ILanguageServerRegistry OnDidOpenNotebookDocument(
            this ILanguageServerRegistry registry,
            Func<DidOpenNotebookDocumentParams, NotebookDocumentSyncClientCapabilities, CancellationToken, Task> handler,
            RegistrationOptionsDelegate<NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "notebookDocument/didOpen",
            new LanguageProtocolDelegatingHandlers.Notification<DidOpenNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
                HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(handler),
                RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Client-side sender for a notebook client. It returns void, so the open is not confirmed
        /// to the caller.
        /// </summary>
        public static void DidOpenNotebookDocument(this INotebookDocumentLanguageClient mediator, DidOpenNotebookDocumentParams request)
        {
            // Only the request object is handed over, so SendNotification must determine the
            // method name from it.
            mediator.SendNotification(request);
        }

        /// <summary>
        /// Same send through the general ILanguageClient interface, for callers that do not hold a
        /// notebook-specific client.
        /// </summary>
        public static void DidOpenNotebookDocument(this ILanguageClient mediator, DidOpenNotebookDocumentParams request)
        {
            // The params are forwarded unchanged; the caller fills in the notebook and its cells
            // before calling.
            mediator.SendNotification(request);
        }
    }
}
