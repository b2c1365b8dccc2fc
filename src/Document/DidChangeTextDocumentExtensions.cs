/*
 * Registers server-side handlers for the text document change notification and sends that
 * notification from a client. Each of the six On... overloads takes a differently shaped user
 * delegate, passes it through HandlerAdapter, wraps it in a Notification delegating handler
 * together with the adapted registration options, and adds it to the registry under
 * TextDocumentNames.DidChange. The overloads differ only in the delegate they accept: with or
 * without a cancellation token, with or without the client capability, and synchronous or
 * Task-returning. The two DidChangeTextDocument methods are the sending side, for either client
 * abstraction.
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
    /// Keeps this class out of code coverage measurement, since every member is a one-line
    /// forwarding wrapper.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DidChangeTextDocumentExtensions
    {
        /// <summary>
        /// Simplest overload: a synchronous callback that receives only the change parameters, with
        /// no token and no capability. HandlerAdapter turns it into the form the Notification
        /// handler expects, and RegistrationAdapter does the same for the options delegate. The
        /// nullable options delegate is forwarded as is, so any handling of null happens in the
        /// adapter. The result of AddHandler is returned so that registrations can be chained.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeTextDocument(
            this ILanguageServerRegistry registry,
            Action<DidChangeTextDocumentParams> handler,
            RegistrationOptionsDelegate<TextDocumentChangeRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.DidChange,
            new LanguageProtocolDelegatingHandlers.Notification<DidChangeTextDocumentParams, TextDocumentChangeRegistrationOptions,
                TextSynchronizationCapability>(
                HandlerAdapter<TextSynchronizationCapability>.Adapt(handler),
                RegistrationAdapter<TextSynchronizationCapability>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Same registration as above, but the callback returns a Task so the handler can do
        /// asynchronous work.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeTextDocument(
            this ILanguageServerRegistry registry,
            Func<DidChangeTextDocumentParams, Task> handler,
            RegistrationOptionsDelegate<TextDocumentChangeRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.DidChange,
            new LanguageProtocolDelegatingHandlers.Notification<DidChangeTextDocumentParams, TextDocumentChangeRegistrationOptions,
                TextSynchronizationCapability>(
                HandlerAdapter<TextSynchronizationCapability>.Adapt(handler),
                RegistrationAdapter<TextSynchronizationCapability>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Synchronous callback that also receives the cancellation token supplied for the
        /// notification.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeTextDocument(
            this ILanguageServerRegistry registry,
            Action<DidChangeTextDocumentParams, CancellationToken> handler,
            RegistrationOptionsDelegate<TextDocumentChangeRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.DidChange,
            new LanguageProtocolDelegatingHandlers.Notification<DidChangeTextDocumentParams, TextDocumentChangeRegistrationOptions,
                TextSynchronizationCapability>(
                HandlerAdapter<TextSynchronizationCapability>.Adapt(handler),
                RegistrationAdapter<TextSynchronizationCapability>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Asynchronous callback with the cancellation token, the form most other shapes are
        /// adapted toward.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeTextDocument(
            this ILanguageServerRegistry registry,
            Func<DidChangeTextDocumentParams, CancellationToken, Task> handler,
            RegistrationOptionsDelegate<TextDocumentChangeRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.DidChange,
            new LanguageProtocolDelegatingHandlers.Notification<DidChangeTextDocumentParams, TextDocumentChangeRegistrationOptions,
                TextSynchronizationCapability>(
                HandlerAdapter<TextSynchronizationCapability>.Adapt(handler),
                RegistrationAdapter<TextSynchronizationCapability>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Richest synchronous shape: the callback also gets the client's
        /// TextSynchronizationCapability. This is the same capability type the registration options
        /// delegate is parameterised on.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeTextDocument(
            this ILanguageServerRegistry registry,
            Action<DidChangeTextDocumentParams, TextSynchronizationCapability, CancellationToken> handler,
            RegistrationOptionsDelegate<TextDocumentChangeRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.DidChange,
            new LanguageProtocolDelegatingHandlers.Notification<DidChangeTextDocumentParams, TextDocumentChangeRegistrationOptions,
                TextSynchronizationCapability>(
                HandlerAdapter<TextSynchronizationCapability>.Adapt(handler),
                RegistrationAdapter<TextSynchronizationCapability>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Asynchronous counterpart of the capability-aware overload; like the others, it registers
        /// under the DidChange method name.
        /// </summary>
        public static ILanguageServerRegistry OnDidChangeTextDocument(
            this ILanguageServerRegistry registry,
            Func<DidChangeTextDocumentParams, TextSynchronizationCapability, CancellationToken, Task> handler,
            RegistrationOptionsDelegate<TextDocumentChangeRegistrationOptions, TextSynchronizationCapability>? registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.DidChange,
            new LanguageProtocolDelegatingHandlers.Notification<DidChangeTextDocumentParams, TextDocumentChangeRegistrationOptions,
                TextSynchronizationCapability>(
                HandlerAdapter<TextSynchronizationCapability>.Adapt(handler),
                RegistrationAdapter<TextSynchronizationCapability>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Sending side for a text-document client. Returns void because a notification carries no
        /// response, so the caller gets no confirmation or failure result from the peer. No method
        /// name is passed; SendNotification works from the params object alone.
        /// </summary>
        public static void DidChangeTextDocument(
            this ITextDocumentLanguageClient mediator,
            DidChangeTextDocumentParams request
        )
            => mediator.SendNotification(request);

        /// <summary>
        /// Same send through the general ILanguageClient abstraction instead of the
        /// text-document-specific one.
        /// </summary>
        public static void DidChangeTextDocument(
            this ILanguageClient mediator,
            DidChangeTextDocumentParams request
        )
            => mediator.SendNotification(request);
    }
}
