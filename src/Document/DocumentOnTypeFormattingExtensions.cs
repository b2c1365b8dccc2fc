/*
 * Connects the textDocument/onTypeFormatting request to both ends of a connection: the server side
 * registers a handler, and the client side sends DocumentOnTypeFormattingParams and awaits a
 * TextEditContainer. All three registration overloads take one path. The caller's delegate goes
 * through HandlerAdapter<DocumentOnTypeFormattingCapability>.Adapt and the registration-options
 * delegate through RegistrationAdapter<DocumentOnTypeFormattingCapability>.Adapt, both feed a
 * single LanguageProtocolDelegatingHandlers.Request, and that object is added to the registry
 * under the method name. The class keeps no state of its own, and each overload returns the
 * registry it was given so calls can be chained.
 */
using System.Diagnostics.CodeAnalysis;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using System;
using System.Threading;
using System.Threading.Tasks;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;


namespace OmniSharp.Extensions.LanguageServer.Protocol.Document
{
    /// <summary>
    /// The overloads differ only in the delegate they accept: params alone, params with a
    /// CancellationToken, or params with the client's DocumentOnTypeFormattingCapability and a
    /// token. Each builds the same four-type Request, so a handler written in any of these forms is
    /// registered the same way. The method string is repeated in all three overloads and must stay
    /// identical in each, or one form would register under a different name. Both request helpers
    /// pass the caller's token to SendRequest, and when it is omitted the default token is one that
    /// never cancels.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DocumentOnTypeFormattingExtensions
    {
        /// <summary>
        /// Registers the handler for <see cref="DocumentOnTypeFormattingParams"/> requests.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <param name="registrationOptions"></param>
        /// <returns></returns>
        public static ILanguageServerRegistry OnDocumentOnTypeFormatting(this ILanguageServerRegistry registry,
            Func<DocumentOnTypeFormattingParams, Task<TextEditContainer>> handler, RegistrationOptionsDelegate<DocumentOnTypeFormattingRegistrationOptions, DocumentOnTypeFormattingCapability> registrationOptions) =>
            registry.AddHandler("textDocument/onTypeFormatting", new LanguageProtocolDelegatingHandlers.Request<DocumentOnTypeFormattingParams, TextEditContainer, DocumentOnTypeFormattingRegistrationOptions, DocumentOnTypeFormattingCapability>(
                HandlerAdapter<DocumentOnTypeFormattingCapability>.Adapt(handler), RegistrationAdapter<DocumentOnTypeFormattingCapability>.Adapt(registrationOptions))
            );

        /// <summary>
        /// Registers the handler for <see cref="DocumentOnTypeFormattingParams"/> requests.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <param name="registrationOptions"></param>
        /// <returns></returns>
        public static ILanguageServerRegistry OnDocumentOnTypeFormatting(this ILanguageServerRegistry registry,
            Func<DocumentOnTypeFormattingParams, CancellationToken, Task<TextEditContainer>> handler, RegistrationOptionsDelegate<DocumentOnTypeFormattingRegistrationOptions, DocumentOnTypeFormattingCapability> registrationOptions) =>
            registry.AddHandler("textDocument/onTypeFormatting",new LanguageProtocolDelegatingHandlers.Request<DocumentOnTypeFormattingParams, TextEditContainer, DocumentOnTypeFormattingRegistrationOptions, DocumentOnTypeFormattingCapability>(
                HandlerAdapter<DocumentOnTypeFormattingCapability>.Adapt(handler), RegistrationAdapter<DocumentOnTypeFormattingCapability>.Adapt(registrationOptions))
            );

        /// <summary>
        /// Registers the handler for <see cref="DocumentOnTypeFormattingParams"/> requests.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <param name="registrationOptions"></param>
        /// <returns></returns>
        public static ILanguageServerRegistry OnDocumentOnTypeFormatting(this ILanguageServerRegistry registry,
            Func<DocumentOnTypeFormattingParams, DocumentOnTypeFormattingCapability, CancellationToken, Task<TextEditContainer>> handler, RegistrationOptionsDelegate<DocumentOnTypeFormattingRegistrationOptions, DocumentOnTypeFormattingCapability> registrationOptions) =>
            registry.AddHandler("textDocument/onTypeFormatting",new LanguageProtocolDelegatingHandlers.Request<DocumentOnTypeFormattingParams, TextEditContainer, DocumentOnTypeFormattingRegistrationOptions, DocumentOnTypeFormattingCapability>(
                HandlerAdapter<DocumentOnTypeFormattingCapability>.Adapt(handler), RegistrationAdapter<DocumentOnTypeFormattingCapability>.Adapt(registrationOptions))
            );

        /// <summary>
        /// Request document on type formatting edits from the language server
        /// </summary>
        /// <param name="mediator"></param>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static Task<TextEditContainer> RequestDocumentOnTypeFormatting(this ITextDocumentLanguageClient mediator, DocumentOnTypeFormattingParams request,
            CancellationToken cancellationToken = default)
            => mediator.SendRequest(request, cancellationToken);

        /// <summary>
        /// Request document on type formatting edits from the language server
        /// </summary>
        /// <param name="mediator"></param>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static Task<TextEditContainer> RequestDocumentOnTypeFormatting(this ILanguageClient mediator, DocumentOnTypeFormattingParams request,
            CancellationToken cancellationToken = default)
            => mediator.SendRequest(request, cancellationToken);
    }
}
