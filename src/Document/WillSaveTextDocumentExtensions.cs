/*
 * Registers server-side handlers for the "textDocument/willSave" notification and lets a client
 * send it. The six OnWillSaveTextDocument overloads differ only in the delegate shape they accept:
 * synchronous or Task-returning, with or without a CancellationToken and the client's
 * TextSynchronizationCapability. Each one adapts its delegate with HandlerAdapter and its optional
 * registration-options delegate with RegistrationAdapter, then wraps both in a Notification
 * handler added under the method string. The options type here is
 * TextDocumenWillSaveRegistrationOptions, distinct from the didSave options type. The client
 * senders are named SendWillSaveTextDocument, not WillSaveTextDocument.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;

// ReSharper disable once CheckNamespace
namespace OmniSharp.Extensions.LanguageServer.Protocol.Document
{
    /// <summary>
    /// Excluded from code coverage because every member only forwards to AddHandler or
    /// SendNotification.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class WillSaveTextDocumentExtensions
    {
        /// <summary>
        /// Synchronous callback receiving only WillSaveTextDocumentParams. registrationOptions may
        /// be null and is passed as-is to RegistrationAdapter.Adapt. The "textDocument/willSave"
        /// literal is repeated in all six overloads and must stay identical, so that every delegate
        /// shape is registered under the same method name.
        /// </summary>
        public static ILanguageServerRegistry OnWillSaveTextDocument(
            this ILanguageServerRegistry registry,
            Action<WillSaveTextDocumentParams> handler, RegistrationOptionsDelegate<TextDocumenWillSaveRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) =>
            registry.AddHandler("textDocument/willSave", new LanguageProtocolDelegatingHandlers.Notification<WillSaveTextDocumentParams, TextDocumenWillSaveRegistrationOptions, TextSynchronizationCapability>(HandlerAdapter<TextSynchronizationCapability>.Adapt<WillSaveTextDocumentParams>(handler), RegistrationAdapter<TextSynchronizationCapability>.Adapt<TextDocumenWillSaveRegistrationOptions>(registrationOptions)));

        /// <summary>
        /// Task-returning callback without a token. Adaptation makes it interchangeable with the
        /// synchronous form once it is inside the Notification handler.
        /// </summary>
        public static ILanguageServerRegistry OnWillSaveTextDocument(
            this ILanguageServerRegistry registry,
            Func<WillSaveTextDocumentParams, Task> handler, RegistrationOptionsDelegate<TextDocumenWillSaveRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) =>
            registry.AddHandler("textDocument/willSave", new LanguageProtocolDelegatingHandlers.Notification<WillSaveTextDocumentParams, TextDocumenWillSaveRegistrationOptions, TextSynchronizationCapability>(HandlerAdapter<TextSynchronizationCapability>.Adapt<WillSaveTextDocumentParams>(handler), RegistrationAdapter<TextSynchronizationCapability>.Adapt<TextDocumenWillSaveRegistrationOptions>(registrationOptions)));

        /// <summary>
        /// Synchronous callback that receives a CancellationToken. This overload suits work that
        /// should stop if processing of the notification is cancelled.
        /// </summary>
        public static ILanguageServerRegistry OnWillSaveTextDocument(
            this ILanguageServerRegistry registry,
            Action<WillSaveTextDocumentParams, CancellationToken> handler, RegistrationOptionsDelegate<TextDocumenWillSaveRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) =>
            registry.AddHandler("textDocument/willSave", new LanguageProtocolDelegatingHandlers.Notification<WillSaveTextDocumentParams, TextDocumenWillSaveRegistrationOptions, TextSynchronizationCapability>(HandlerAdapter<TextSynchronizationCapability>.Adapt<WillSaveTextDocumentParams>(handler), RegistrationAdapter<TextSynchronizationCapability>.Adapt<TextDocumenWillSaveRegistrationOptions>(registrationOptions)));

        /// <summary>
        /// Asynchronous callback with a token. Only the delegate type differs from the synchronous
        /// overload above.
        /// </summary>
        public static ILanguageServerRegistry OnWillSaveTextDocument(
            this ILanguageServerRegistry registry,
            Func<WillSaveTextDocumentParams, CancellationToken, Task> handler, RegistrationOptionsDelegate<TextDocumenWillSaveRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) =>
            registry.AddHandler("textDocument/willSave", new LanguageProtocolDelegatingHandlers.Notification<WillSaveTextDocumentParams, TextDocumenWillSaveRegistrationOptions, TextSynchronizationCapability>(HandlerAdapter<TextSynchronizationCapability>.Adapt<WillSaveTextDocumentParams>(handler), RegistrationAdapter<TextSynchronizationCapability>.Adapt<TextDocumenWillSaveRegistrationOptions>(registrationOptions)));

        /// <summary>
        /// Adds the TextSynchronizationCapability argument, of the same type the
        /// registration-options delegate receives. The handler can therefore act on the client's
        /// declared synchronization support.
        /// </summary>
        public static ILanguageServerRegistry OnWillSaveTextDocument(
            this ILanguageServerRegistry registry,
            Action<WillSaveTextDocumentParams, TextSynchronizationCapability, CancellationToken> handler, RegistrationOptionsDelegate<TextDocumenWillSaveRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) =>
            registry.AddHandler("textDocument/willSave", new LanguageProtocolDelegatingHandlers.Notification<WillSaveTextDocumentParams, TextDocumenWillSaveRegistrationOptions, TextSynchronizationCapability>(HandlerAdapter<TextSynchronizationCapability>.Adapt<WillSaveTextDocumentParams>(handler), RegistrationAdapter<TextSynchronizationCapability>.Adapt<TextDocumenWillSaveRegistrationOptions>(registrationOptions)));

        /// <summary>
        /// Most complete shape: asynchronous, with the capability and the token. The generic
        /// arguments on Notification are the same in every overload, so only the adapted delegate
        /// varies.
        /// </summary>
        public static ILanguageServerRegistry OnWillSaveTextDocument(
            this ILanguageServerRegistry registry,
            Func<WillSaveTextDocumentParams, TextSynchronizationCapability, CancellationToken, Task> handler, RegistrationOptionsDelegate<TextDocumenWillSaveRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) =>
            registry.AddHandler("textDocument/willSave", new LanguageProtocolDelegatingHandlers.Notification<WillSaveTextDocumentParams, TextDocumenWillSaveRegistrationOptions, TextSynchronizationCapability>(HandlerAdapter<TextSynchronizationCapability>.Adapt<WillSaveTextDocumentParams>(handler), RegistrationAdapter<TextSynchronizationCapability>.Adapt<TextDocumenWillSaveRegistrationOptions>(registrationOptions)));

        /// <summary>
        /// Sends the notification through an ITextDocumentLanguageClient. The void return means the
        /// caller cannot wait for delivery or see any response.
        /// </summary>
        public static void SendWillSaveTextDocument(this ITextDocumentLanguageClient mediator, WillSaveTextDocumentParams request)
            => mediator.SendNotification(request);

        /// <summary>
        /// Identical forward for ILanguageClient, so the method is available on either client
        /// interface without a cast.
        /// </summary>
        public static void SendWillSaveTextDocument(this ILanguageClient mediator, WillSaveTextDocumentParams request)
            => mediator.SendNotification(request);
    }
}
