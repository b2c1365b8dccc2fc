/*
 * Registers server-side handlers for the "textDocument/didSave" notification and lets a client
 * send that notification. Each OnDidSaveTextDocument overload takes one delegate shape and passes
 * it through HandlerAdapter<TextSynchronizationCapability>.Adapt, so all six overloads reach the
 * same LanguageProtocolDelegatingHandlers.Notification constructor. That handler is paired with
 * the adapted registration options and added to the registry under the method string. Each
 * overload returns the value of AddHandler, typed as the registry, so registrations can be
 * chained. The two DidSaveTextDocument methods are the sending side and only forward the
 * parameters to SendNotification.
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
    /// The attribute from System.Diagnostics.CodeAnalysis tells coverage tools to skip the whole
    /// class, since every member is a one-line forward to the registry or the client.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DidSaveTextDocumentExtensions
    {
        /// <summary>
        /// Simplest shape: a synchronous callback that receives only the parameters, so the
        /// cancellation token and client capability are not passed to it. registrationOptions is
        /// nullable and is handed unchanged to RegistrationAdapter.Adapt. The
        /// "textDocument/didSave" string must match in every overload, or handlers registered
        /// through different shapes would be added under different names.
        /// </summary>
        public static ILanguageServerRegistry OnDidSaveTextDocument(
            this ILanguageServerRegistry registry,
            Action<DidSaveTextDocumentParams> handler, RegistrationOptionsDelegate<TextDocumentSaveRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) =>
            registry.AddHandler("textDocument/didSave", new LanguageProtocolDelegatingHandlers.Notification<DidSaveTextDocumentParams, TextDocumentSaveRegistrationOptions, TextSynchronizationCapability>(HandlerAdapter<TextSynchronizationCapability>.Adapt<DidSaveTextDocumentParams>(handler), RegistrationAdapter<TextSynchronizationCapability>.Adapt<TextDocumentSaveRegistrationOptions>(registrationOptions)));

        /// <summary>
        /// Asynchronous variant without a token. The returned Task is adapted the same way as the
        /// synchronous callback, so the choice of overload changes only the delegate type the
        /// caller writes.
        /// </summary>
        public static ILanguageServerRegistry OnDidSaveTextDocument(
            this ILanguageServerRegistry registry,
            Func<DidSaveTextDocumentParams, Task> handler, RegistrationOptionsDelegate<TextDocumentSaveRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) =>
            registry.AddHandler("textDocument/didSave", new LanguageProtocolDelegatingHandlers.Notification<DidSaveTextDocumentParams, TextDocumentSaveRegistrationOptions, TextSynchronizationCapability>(HandlerAdapter<TextSynchronizationCapability>.Adapt<DidSaveTextDocumentParams>(handler), RegistrationAdapter<TextSynchronizationCapability>.Adapt<TextDocumentSaveRegistrationOptions>(registrationOptions)));

        /// <summary>
        /// Synchronous callback that also receives a CancellationToken, so the handler's own work
        /// can observe cancellation of the notification's processing.
        /// </summary>
        public static ILanguageServerRegistry OnDidSaveTextDocument(
            this ILanguageServerRegistry registry,
            Action<DidSaveTextDocumentParams, CancellationToken> handler, RegistrationOptionsDelegate<TextDocumentSaveRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) =>
            registry.AddHandler("textDocument/didSave", new LanguageProtocolDelegatingHandlers.Notification<DidSaveTextDocumentParams, TextDocumentSaveRegistrationOptions, TextSynchronizationCapability>(HandlerAdapter<TextSynchronizationCapability>.Adapt<DidSaveTextDocumentParams>(handler), RegistrationAdapter<TextSynchronizationCapability>.Adapt<TextDocumentSaveRegistrationOptions>(registrationOptions)));

        /// <summary>
        /// Asynchronous callback with a token. This is a good fit when the save handler starts I/O
        /// that should stop on cancellation.
        /// </summary>
        public static ILanguageServerRegistry OnDidSaveTextDocument(
            this ILanguageServerRegistry registry,
            Func<DidSaveTextDocumentParams, CancellationToken, Task> handler, RegistrationOptionsDelegate<TextDocumentSaveRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) =>
            registry.AddHandler("textDocument/didSave", new LanguageProtocolDelegatingHandlers.Notification<DidSaveTextDocumentParams, TextDocumentSaveRegistrationOptions, TextSynchronizationCapability>(HandlerAdapter<TextSynchronizationCapability>.Adapt<DidSaveTextDocumentParams>(handler), RegistrationAdapter<TextSynchronizationCapability>.Adapt<TextDocumentSaveRegistrationOptions>(registrationOptions)));

        /// <summary>
        /// This shape also passes the TextSynchronizationCapability, which is the same capability
        /// type named in the registration-options delegate. The handler can therefore read what the
        /// client declared about text synchronization.
        /// </summary>
        public static ILanguageServerRegistry OnDidSaveTextDocument(
            this ILanguageServerRegistry registry,
            Action<DidSaveTextDocumentParams, TextSynchronizationCapability, CancellationToken> handler, RegistrationOptionsDelegate<TextDocumentSaveRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) =>
            registry.AddHandler("textDocument/didSave", new LanguageProtocolDelegatingHandlers.Notification<DidSaveTextDocumentParams, TextDocumentSaveRegistrationOptions, TextSynchronizationCapability>(HandlerAdapter<TextSynchronizationCapability>.Adapt<DidSaveTextDocumentParams>(handler), RegistrationAdapter<TextSynchronizationCapability>.Adapt<TextDocumentSaveRegistrationOptions>(registrationOptions)));

        /// <summary>
        /// Fullest shape: asynchronous, with both the capability and the cancellation token. Every
        /// other overload differs from it only in the delegate handed to HandlerAdapter.Adapt.
        /// </summary>
        public static ILanguageServerRegistry OnDidSaveTextDocument(
            this ILanguageServerRegistry registry,
            Func<DidSaveTextDocumentParams, TextSynchronizationCapability, CancellationToken, Task> handler, RegistrationOptionsDelegate<TextDocumentSaveRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) =>
            registry.AddHandler("textDocument/didSave", new LanguageProtocolDelegatingHandlers.Notification<DidSaveTextDocumentParams, TextDocumentSaveRegistrationOptions, TextSynchronizationCapability>(HandlerAdapter<TextSynchronizationCapability>.Adapt<DidSaveTextDocumentParams>(handler), RegistrationAdapter<TextSynchronizationCapability>.Adapt<TextDocumentSaveRegistrationOptions>(registrationOptions)));

        /// <summary>
        /// Sends the notification through an ITextDocumentLanguageClient. The method returns void,
        /// so the caller gets neither a result nor a signal that the send has finished.
        /// </summary>
        public static void DidSaveTextDocument(this ITextDocumentLanguageClient mediator, DidSaveTextDocumentParams request)
            => mediator.SendNotification(request);

        /// <summary>
        /// Same forward for the broader ILanguageClient interface, so the extension resolves
        /// whichever of the two client interfaces the caller holds.
        /// </summary>
        public static void DidSaveTextDocument(this ILanguageClient mediator, DidSaveTextDocumentParams request)
            => mediator.SendNotification(request);
    }
}
