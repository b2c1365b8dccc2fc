/*
 * Registers server-side handlers for the Language Server Protocol textDocument/didOpen
 * notification, and lets a client send it. Six OnDidOpenTextDocument overloads accept the open
 * handler as a synchronous action or a Task-returning function, with or without a
 * CancellationToken and the client's SynchronizationCapability. Each overload wraps it through
 * HandlerAdapter into one Notification handler, with the options delegate wrapped through
 * RegistrationAdapter. Every overload therefore registers the same handler type under the same
 * method name. The two DidOpenTextDocument methods send the open parameters from either client
 * interface.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document
{
    /// <summary>
    /// Code-coverage tools skip this class; its members only forward to AddHandler or
    /// SendNotification and contain no logic to test separately.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DidOpenTextDocumentExtensions
    {
        /// <summary>
        /// Synchronous form: the action receives only the open parameters. The textDocument/didOpen
        /// string is the name the handler is registered for, so it must match the protocol name
        /// exactly or open notifications will not reach this handler. The AddHandler result is
        /// returned, allowing chained registrations.
        /// </summary>
        public static ILanguageServerRegistry OnDidOpenTextDocument(
            this ILanguageServerRegistry registry,
            Action<DidOpenTextDocumentParams> handler,
            RegistrationOptionsDelegate<TextDocumentOpenRegistrationOptions, SynchronizationCapability> registrationOptions
        ) => registry.AddHandler(
            "textDocument/didOpen",
            new LanguageProtocolDelegatingHandlers.Notification<DidOpenTextDocumentParams, TextDocumentOpenRegistrationOptions, SynchronizationCapability>(
                HandlerAdapter<SynchronizationCapability>.Adapt<DidOpenTextDocumentParams>(handler),
                RegistrationAdapter<SynchronizationCapability>.Adapt<TextDocumentOpenRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// Asynchronous form without a token.
        /// </summary>
        public static ILanguageServerRegistry OnDidOpenTextDocument(
            this ILanguageServerRegistry registry,
            Func<DidOpenTextDocumentParams, Task> handler,
            RegistrationOptionsDelegate<TextDocumentOpenRegistrationOptions, SynchronizationCapability> registrationOptions
        ) => registry.AddHandler(
            "textDocument/didOpen",
            new LanguageProtocolDelegatingHandlers.Notification<DidOpenTextDocumentParams, TextDocumentOpenRegistrationOptions, SynchronizationCapability>(
                HandlerAdapter<SynchronizationCapability>.Adapt(handler),
                RegistrationAdapter<SynchronizationCapability>.Adapt<TextDocumentOpenRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// Adds a CancellationToken to the synchronous action; the registration itself is identical
        /// to the other overloads.
        /// </summary>
        public static ILanguageServerRegistry OnDidOpenTextDocument(
            this ILanguageServerRegistry registry,
            Action<DidOpenTextDocumentParams, CancellationToken> handler,
            RegistrationOptionsDelegate<TextDocumentOpenRegistrationOptions, SynchronizationCapability> registrationOptions
        ) => registry.AddHandler(
            "textDocument/didOpen",
            new LanguageProtocolDelegatingHandlers.Notification<DidOpenTextDocumentParams, TextDocumentOpenRegistrationOptions, SynchronizationCapability>(
                HandlerAdapter<SynchronizationCapability>.Adapt<DidOpenTextDocumentParams>(handler),
                RegistrationAdapter<SynchronizationCapability>.Adapt<TextDocumentOpenRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// Task-returning form with a token, for open handling that does asynchronous work such as
        /// reading or parsing the opened text.
        /// </summary>
        public static ILanguageServerRegistry OnDidOpenTextDocument(
            this ILanguageServerRegistry registry,
            Func<DidOpenTextDocumentParams, CancellationToken, Task> handler,
            RegistrationOptionsDelegate<TextDocumentOpenRegistrationOptions, SynchronizationCapability> registrationOptions
        ) => registry.AddHandler(
            "textDocument/didOpen",
            new LanguageProtocolDelegatingHandlers.Notification<DidOpenTextDocumentParams, TextDocumentOpenRegistrationOptions, SynchronizationCapability>(
                HandlerAdapter<SynchronizationCapability>.Adapt<DidOpenTextDocumentParams>(handler),
                RegistrationAdapter<SynchronizationCapability>.Adapt<TextDocumentOpenRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// The action also gets the SynchronizationCapability, the same type the options delegate
        /// receives. The handler can therefore act on what the client declared for document
        /// synchronization.
        /// </summary>
        public static ILanguageServerRegistry OnDidOpenTextDocument(
            this ILanguageServerRegistry registry,
            Action<DidOpenTextDocumentParams, SynchronizationCapability, CancellationToken> handler,
            RegistrationOptionsDelegate<TextDocumentOpenRegistrationOptions, SynchronizationCapability> registrationOptions
        ) => registry.AddHandler(
            "textDocument/didOpen",
            new LanguageProtocolDelegatingHandlers.Notification<DidOpenTextDocumentParams, TextDocumentOpenRegistrationOptions, SynchronizationCapability>(
                HandlerAdapter<SynchronizationCapability>.Adapt<DidOpenTextDocumentParams>(handler),
                RegistrationAdapter<SynchronizationCapability>.Adapt<TextDocumentOpenRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// Fullest shape: parameters, capability and token, returning a Task; the other overloads
        /// each take a subset of these.
        /// </summary>
        public static ILanguageServerRegistry OnDidOpenTextDocument(
            this ILanguageServerRegistry registry,
            Func<DidOpenTextDocumentParams, SynchronizationCapability, CancellationToken, Task> handler,
            RegistrationOptionsDelegate<TextDocumentOpenRegistrationOptions, SynchronizationCapability> registrationOptions
        ) => registry.AddHandler(
            "textDocument/didOpen",
            new LanguageProtocolDelegatingHandlers.Notification<DidOpenTextDocumentParams, TextDocumentOpenRegistrationOptions, SynchronizationCapability>(
                HandlerAdapter<SynchronizationCapability>.Adapt<DidOpenTextDocumentParams>(handler),
                RegistrationAdapter<SynchronizationCapability>.Adapt<TextDocumentOpenRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// Client-side sender: forwards the open parameters to SendNotification and returns
        /// nothing, because a notification has no response.
        /// </summary>
        public static void DidOpenTextDocument(this ITextDocumentLanguageClient mediator, DidOpenTextDocumentParams request) => mediator.SendNotification(request);
        /// <summary>
        /// Same call on the general ILanguageClient. No method name is given, so SendNotification
        /// must identify the message from the request object alone.
        /// </summary>
        public static void DidOpenTextDocument(this ILanguageClient mediator, DidOpenTextDocumentParams request) => mediator.SendNotification(request);
    }
}
