/*
 * Registers server-side handlers for the signature help request and sends that request from a
 * client. Each On... overload adapts the user delegate and the optional registration options
 * delegate, then wraps them in a Request delegating handler keyed by
 * TextDocumentNames.SignatureHelp. Unlike a notification, a request produces a result, typed
 * SignatureHelp? so a handler may answer with null. The RequestSignatureHelp methods return the
 * client's pending reply as a Task.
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
    [ExcludeFromCodeCoverage]
    public static class SignatureHelpExtensions
    {
        /// <summary>
        /// All three overloads take a Task&lt;SignatureHelp?&gt;-returning delegate, because the
        /// Request handler must produce a value to send back. This one receives only the params.
        /// HandlerAdapter bridges it to the full shape, and the AddHandler result is returned for
        /// chaining.
        /// </summary>
        public static ILanguageServerRegistry OnSignatureHelp(
            this ILanguageServerRegistry registry,
            Func<SignatureHelpParams, Task<SignatureHelp?>> handler,
            RegistrationOptionsDelegate<SignatureHelpRegistrationOptions, SignatureHelpCapability>? registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.SignatureHelp,
            new LanguageProtocolDelegatingHandlers.Request<SignatureHelpParams, SignatureHelp?, SignatureHelpRegistrationOptions, SignatureHelpCapability>(
                HandlerAdapter<SignatureHelpCapability>.Adapt(handler),
                RegistrationAdapter<SignatureHelpCapability>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Adds the cancellation token, so a slow signature computation can stop when the request
        /// is cancelled.
        /// </summary>
        public static ILanguageServerRegistry OnSignatureHelp(
            this ILanguageServerRegistry registry,
            Func<SignatureHelpParams, CancellationToken, Task<SignatureHelp?>> handler,
            RegistrationOptionsDelegate<SignatureHelpRegistrationOptions, SignatureHelpCapability>? registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.SignatureHelp,
            new LanguageProtocolDelegatingHandlers.Request<SignatureHelpParams, SignatureHelp?, SignatureHelpRegistrationOptions, SignatureHelpCapability>(
                HandlerAdapter<SignatureHelpCapability>.Adapt(handler),
                RegistrationAdapter<SignatureHelpCapability>.Adapt(registrationOptions)
            )
        );

        /// <summary>
        /// Also receives the client's SignatureHelpCapability, the same type the registration
        /// options delegate is parameterised on.
        /// </summary>
        public static ILanguageServerRegistry OnSignatureHelp(
            this ILanguageServerRegistry registry,
            Func<SignatureHelpParams, SignatureHelpCapability, CancellationToken, Task<SignatureHelp?>> handler,
            RegistrationOptionsDelegate<SignatureHelpRegistrationOptions, SignatureHelpCapability>? registrationOptions
        ) => registry.AddHandler(
            TextDocumentNames.SignatureHelp,
            new LanguageProtocolDelegatingHandlers.Request<SignatureHelpParams, SignatureHelp?, SignatureHelpRegistrationOptions, SignatureHelpCapability>(
                HandlerAdapter<SignatureHelpCapability>.Adapt(handler),
                RegistrationAdapter<SignatureHelpCapability>.Adapt(registrationOptions)
            )
        );
        /// <summary>
        /// The token defaults to none, so an uncancelled call waits until SendRequest's task
        /// completes. The returned task yields null when the server answers with no signature help.
        /// </summary>
        public static Task<SignatureHelp?> RequestSignatureHelp(
            this ITextDocumentLanguageClient mediator,
            SignatureHelpParams request,
            CancellationToken cancellationToken = default
        )
            => mediator.SendRequest(request, cancellationToken);

        /// <summary>
        /// Same request through the general ILanguageClient rather than the text-document client.
        /// </summary>
        public static Task<SignatureHelp?> RequestSignatureHelp(
            this ILanguageClient mediator,
            SignatureHelpParams request,
            CancellationToken cancellationToken = default
        )
            => mediator.SendRequest(request, cancellationToken);
    }
}
