/*
 * Registers server-side handlers for the notebookDocument/didChange notification, and sends that
 * notification from the client side. Six registry overloads accept handlers of different shapes:
 * synchronous or async, with or without a CancellationToken, and with or without client
 * capabilities. Each overload passes its delegate through HandlerAdapter and its optional
 * registration-options delegate through RegistrationAdapter. Both results go into one
 * LanguageProtocolDelegatingHandlers.Notification, which is added to the registry under the method
 * string. The two client extensions hand a DidChangeNotebookDocumentParams to SendNotification and
 * return void, with no reply.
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
    /// Coverage tooling skips this class; every member is a single forwarding expression to
    /// AddHandler or SendNotification.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DidChangeNotebookDocumentExtensions
    {
        /// <summary>
        /// Synchronous handler that sees only the params. HandlerAdapter.Adapt turns it into the
        /// delegate form the Notification constructor takes. A null registrationOptions is passed
        /// to RegistrationAdapter.Adapt as it is.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeNotebookDocument(
            this ILanguageServerRegistry registry,
            Action<DidChangeNotebookDocumentParams> handler,
            RegistrationOptionsDelegate<NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "notebookDocument/didChange",
            new LanguageProtocolDelegatingHandlers.Notification<DidChangeNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
                HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(handler),
                RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Async form of the params-only handler. Apart from the delegate type, the body is
        /// identical in all six overloads, so a change to the method string or the options type
        /// must be made in each of them.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeNotebookDocument(
            this ILanguageServerRegistry registry,
            Func<DidChangeNotebookDocumentParams, Task> handler,
            RegistrationOptionsDelegate<NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "notebookDocument/didChange",
            new LanguageProtocolDelegatingHandlers.Notification<DidChangeNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
                HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(handler),
                RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Synchronous handler that also receives the CancellationToken that the adapted delegate
        /// supplies at dispatch.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeNotebookDocument(
            this ILanguageServerRegistry registry,
            Action<DidChangeNotebookDocumentParams, CancellationToken> handler,
            RegistrationOptionsDelegate<NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "notebookDocument/didChange",
            new LanguageProtocolDelegatingHandlers.Notification<DidChangeNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
                HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(handler),
                RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Async handler taking a CancellationToken alongside the params.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeNotebookDocument(
            this ILanguageServerRegistry registry,
            Func<DidChangeNotebookDocumentParams, CancellationToken, Task> handler,
            RegistrationOptionsDelegate<NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "notebookDocument/didChange",
            new LanguageProtocolDelegatingHandlers.Notification<DidChangeNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
                HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(handler),
                RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Here the handler also receives NotebookDocumentSyncClientCapabilities. The same
        /// capability type parameterises HandlerAdapter, RegistrationAdapter and the Notification,
        /// so the handler and the registration-options delegate work with one capability type.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeNotebookDocument(
            this ILanguageServerRegistry registry,
            Action<DidChangeNotebookDocumentParams, NotebookDocumentSyncClientCapabilities, CancellationToken> handler,
            RegistrationOptionsDelegate<NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "notebookDocument/didChange",
            new LanguageProtocolDelegatingHandlers.Notification<DidChangeNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
                HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(handler),
                RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Async counterpart taking the params, the client capabilities and a token; it is the
        /// fullest of the six handler shapes.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeNotebookDocument(
            this ILanguageServerRegistry registry,
            Func<DidChangeNotebookDocumentParams, NotebookDocumentSyncClientCapabilities, CancellationToken, Task> handler,
            RegistrationOptionsDelegate<NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>? registrationOptions
        ) => registry.AddHandler(
            "notebookDocument/didChange",
            new LanguageProtocolDelegatingHandlers.Notification<DidChangeNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
                HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(handler),
                RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Client-side sender for a notebook client. It returns void, so the caller gets no
        /// acknowledgement that the server acted on the change.
        /// </summary>
        public static void DidChangeNotebookDocument(this INotebookDocumentLanguageClient mediator, DidChangeNotebookDocumentParams request)
        {
            // Only the params object is passed, so SendNotification has to resolve the method name
            // from it.
            mediator.SendNotification(request);
        }

        /// <summary>
        /// Same send through the general ILanguageClient, for callers that hold only that
        /// interface.
        /// </summary>
        public static void DidChangeNotebookDocument(this ILanguageClient mediator, DidChangeNotebookDocumentParams request)
        {
            // The request goes out unchanged; the caller builds the full change description before
            // this call.
            mediator.SendNotification(request);
        }
    }
}
