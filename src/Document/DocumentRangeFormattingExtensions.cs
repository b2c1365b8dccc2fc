/*
 * Connects the textDocument/rangeFormatting request to both ends of a connection: servers register
 * a handler that turns DocumentRangeFormattingParams into a TextEditContainer, and clients send
 * those params and await the edits. Each registration overload wraps the caller's delegate with
 * HandlerAdapter<DocumentRangeFormattingCapability>.Adapt and the options delegate with
 * RegistrationAdapter<DocumentRangeFormattingCapability>.Adapt. It then builds one
 * LanguageProtocolDelegatingHandlers.Request from the two and adds it to the registry under the
 * method name. Nothing is stored here; the registry passed in is returned so further registrations
 * can follow in one expression.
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
    /// The three registration overloads accept a delegate taking params only, params with a
    /// CancellationToken, or params with the client's DocumentRangeFormattingCapability and a
    /// token. All of them produce the same Request type with the same four type arguments, so the
    /// chosen delegate shape has no effect on how the handler is registered. The method string is
    /// written out separately in each overload and has to match across all three. The two request
    /// helpers differ only in the client interface they extend, and each forwards the request and
    /// token to SendRequest, with the default token never cancelling.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DocumentRangeFormattingExtensions
    {
        /// <summary>
        /// Registers the handler for <see cref="DocumentRangeFormattingParams"/> requests.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <param name="registrationOptions"></param>
        /// <returns></returns>
        public static ILanguageServerRegistry OnDocumentRangeFormatting(this ILanguageServerRegistry registry,
            Func<DocumentRangeFormattingParams, Task<TextEditContainer>> handler, RegistrationOptionsDelegate<DocumentRangeFormattingRegistrationOptions, DocumentRangeFormattingCapability> registrationOptions) =>
            registry.AddHandler("textDocument/rangeFormatting", new LanguageProtocolDelegatingHandlers.Request<DocumentRangeFormattingParams, TextEditContainer, DocumentRangeFormattingRegistrationOptions, DocumentRangeFormattingCapability>(
                HandlerAdapter<DocumentRangeFormattingCapability>.Adapt(handler), RegistrationAdapter<DocumentRangeFormattingCapability>.Adapt(registrationOptions))
            );

        /// <summary>
        /// Registers the handler for <see cref="DocumentRangeFormattingParams"/> requests.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <param name="registrationOptions"></param>
        /// <returns></returns>
        public static ILanguageServerRegistry OnDocumentRangeFormatting(this ILanguageServerRegistry registry,
            Func<DocumentRangeFormattingParams, CancellationToken, Task<TextEditContainer>> handler, RegistrationOptionsDelegate<DocumentRangeFormattingRegistrationOptions, DocumentRangeFormattingCapability> registrationOptions) =>
            registry.AddHandler("textDocument/rangeFormatting",new LanguageProtocolDelegatingHandlers.Request<DocumentRangeFormattingParams, TextEditContainer, DocumentRangeFormattingRegistrationOptions, DocumentRangeFormattingCapability>(
                HandlerAdapter<DocumentRangeFormattingCapability>.Adapt(handler), RegistrationAdapter<DocumentRangeFormattingCapability>.Adapt(registrationOptions))
            );

        /// <summary>
        /// Registers the handler for <see cref="DocumentRangeFormattingParams"/> requests.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <param name="registrationOptions"></param>
        /// <returns></returns>
        public static ILanguageServerRegistry OnDocumentRangeFormatting(this ILanguageServerRegistry registry,
            Func<DocumentRangeFormattingParams, DocumentRangeFormattingCapability, CancellationToken, Task<TextEditContainer>> handler, RegistrationOptionsDelegate<DocumentRangeFormattingRegistrationOptions, DocumentRangeFormattingCapability> registrationOptions) =>
            registry.AddHandler("textDocument/rangeFormatting",new LanguageProtocolDelegatingHandlers.Request<DocumentRangeFormattingParams, TextEditContainer, DocumentRangeFormattingRegistrationOptions, DocumentRangeFormattingCapability>(
                HandlerAdapter<DocumentRangeFormattingCapability>.Adapt(handler), RegistrationAdapter<DocumentRangeFormattingCapability>.Adapt(registrationOptions))
            );

        /// <summary>
        /// Request document range formatting edits from the language server
        /// </summary>
        /// <param name="mediator"></param>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static Task<TextEditContainer> RequestDocumentRangeFormatting(this ITextDocumentLanguageClient mediator, DocumentRangeFormattingParams request,
            CancellationToken cancellationToken = default)
            => mediator.SendRequest(request, cancellationToken);

        /// <summary>
        /// Request document range formatting edits from the language server
        /// </summary>
        /// <param name="mediator"></param>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static Task<TextEditContainer> RequestDocumentRangeFormatting(this ILanguageClient mediator, DocumentRangeFormattingParams request,
            CancellationToken cancellationToken = default)
            => mediator.SendRequest(request, cancellationToken);
    }
}
