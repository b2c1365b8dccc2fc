/*
 * Registers server-side handlers for the Language Server Protocol textDocument/didClose
 * notification, and lets a client send that notification. Six OnDidCloseTextDocument overloads
 * accept the close handler in different delegate shapes: synchronous or Task-returning, with or
 * without a CancellationToken, and optionally with the client's SynchronizationCapability. Each
 * overload wraps the handler through HandlerAdapter and the options delegate through
 * RegistrationAdapter, then builds the same Notification handler under the same method name. The
 * overloads differ only in which adapter overload converts the caller's delegate. The two
 * DidCloseTextDocument methods send the close parameters from either client interface.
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
    /// Code-coverage tools skip this class; every member is a one-line forwarding wrapper with no
    /// branching of its own.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DidCloseTextDocumentExtensions
    {
        /// <summary>
        /// Synchronous form: the action receives only the close parameters. The method string must
        /// be exactly textDocument/didClose, because it is the name the handler is registered for;
        /// any other spelling registers a handler that close notifications do not reach. The value
        /// AddHandler returns is passed back, so registrations can be chained.
        /// </summary>
        public static ILanguageServerRegistry OnDidCloseTextDocument(
            this ILanguageServerRegistry registry,
            Action<DidCloseTextDocumentParams> handler,
            RegistrationOptionsDelegate<TextDocumentCloseRegistrationOptions, SynchronizationCapability> registrationOptions
        ) => registry.AddHandler(
            "textDocument/didClose",
            new LanguageProtocolDelegatingHandlers.Notification<DidCloseTextDocumentParams, TextDocumentCloseRegistrationOptions, SynchronizationCapability>(
                HandlerAdapter<SynchronizationCapability>.Adapt<DidCloseTextDocumentParams>(handler),
                RegistrationAdapter<SynchronizationCapability>.Adapt<TextDocumentCloseRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// Asynchronous close handler without a token.
        /// </summary>
        public static ILanguageServerRegistry OnDidCloseTextDocument(
            this ILanguageServerRegistry registry,
            Func<DidCloseTextDocumentParams, Task> handler,
            RegistrationOptionsDelegate<TextDocumentCloseRegistrationOptions, SynchronizationCapability> registrationOptions
        ) => registry.AddHandler(
            "textDocument/didClose",
            new LanguageProtocolDelegatingHandlers.Notification<DidCloseTextDocumentParams, TextDocumentCloseRegistrationOptions, SynchronizationCapability>(
                HandlerAdapter<SynchronizationCapability>.Adapt(handler),
                RegistrationAdapter<SynchronizationCapability>.Adapt<TextDocumentCloseRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// Same registration, but the action also takes a CancellationToken; only the delegate
        /// shape differs from the neighbouring overloads, not the method name or the options.
        /// </summary>
        public static ILanguageServerRegistry OnDidCloseTextDocument(
            this ILanguageServerRegistry registry,
            Action<DidCloseTextDocumentParams, CancellationToken> handler,
            RegistrationOptionsDelegate<TextDocumentCloseRegistrationOptions, SynchronizationCapability> registrationOptions
        ) => registry.AddHandler(
            "textDocument/didClose",
            new LanguageProtocolDelegatingHandlers.Notification<DidCloseTextDocumentParams, TextDocumentCloseRegistrationOptions, SynchronizationCapability>(
                HandlerAdapter<SynchronizationCapability>.Adapt<DidCloseTextDocumentParams>(handler),
                RegistrationAdapter<SynchronizationCapability>.Adapt<TextDocumentCloseRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// Asynchronous form with a token: the handler returns a Task, so work done on close can be
        /// awaited instead of blocking inside the callback.
        /// </summary>
        public static ILanguageServerRegistry OnDidCloseTextDocument(
            this ILanguageServerRegistry registry,
            Func<DidCloseTextDocumentParams, CancellationToken, Task> handler,
            RegistrationOptionsDelegate<TextDocumentCloseRegistrationOptions, SynchronizationCapability> registrationOptions
        ) => registry.AddHandler(
            "textDocument/didClose",
            new LanguageProtocolDelegatingHandlers.Notification<DidCloseTextDocumentParams, TextDocumentCloseRegistrationOptions, SynchronizationCapability>(
                HandlerAdapter<SynchronizationCapability>.Adapt<DidCloseTextDocumentParams>(handler),
                RegistrationAdapter<SynchronizationCapability>.Adapt<TextDocumentCloseRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// The action also receives a SynchronizationCapability, the same capability type the
        /// registration options delegate is given. This lets the handler vary its behaviour by what
        /// the client declared for document synchronization.
        /// </summary>
        public static ILanguageServerRegistry OnDidCloseTextDocument(
            this ILanguageServerRegistry registry,
            Action<DidCloseTextDocumentParams, SynchronizationCapability, CancellationToken> handler,
            RegistrationOptionsDelegate<TextDocumentCloseRegistrationOptions, SynchronizationCapability> registrationOptions
        ) => registry.AddHandler(
            "textDocument/didClose",
            new LanguageProtocolDelegatingHandlers.Notification<DidCloseTextDocumentParams, TextDocumentCloseRegistrationOptions, SynchronizationCapability>(
                HandlerAdapter<SynchronizationCapability>.Adapt<DidCloseTextDocumentParams>(handler),
                RegistrationAdapter<SynchronizationCapability>.Adapt<TextDocumentCloseRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// Fullest shape: parameters, capability and token, returning a Task; each other overload
        /// takes a subset of these arguments.
        /// </summary>
        public static ILanguageServerRegistry OnDidCloseTextDocument(
            this ILanguageServerRegistry registry,
            Func<DidCloseTextDocumentParams, SynchronizationCapability, CancellationToken, Task> handler,
            RegistrationOptionsDelegate<TextDocumentCloseRegistrationOptions, SynchronizationCapability> registrationOptions
        ) => registry.AddHandler(
            "textDocument/didClose",
            new LanguageProtocolDelegatingHandlers.Notification<DidCloseTextDocumentParams, TextDocumentCloseRegistrationOptions, SynchronizationCapability>(
                HandlerAdapter<SynchronizationCapability>.Adapt<DidCloseTextDocumentParams>(handler),
                RegistrationAdapter<SynchronizationCapability>.Adapt<TextDocumentCloseRegistrationOptions>(registrationOptions)
            )
        );

        /// <summary>
        /// Client-side sender: hands the close parameters to SendNotification and returns nothing,
        /// since a notification gets no reply.
        /// </summary>
        public static void DidCloseTextDocument(this ITextDocumentLanguageClient mediator, DidCloseTextDocumentParams request) => mediator.SendNotification(request);
        /// <summary>
        /// Same call on the general ILanguageClient. No method name is passed, so SendNotification
        /// has to work out the message from the request object alone.
        /// </summary>
        public static void DidCloseTextDocument(this ILanguageClient mediator, DidCloseTextDocumentParams request) => mediator.SendNotification(request);
    }
}
