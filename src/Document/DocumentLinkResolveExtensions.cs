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
    /// Delegate-based registration for "documentLink/resolve" on the server side, plus client
    /// helpers that send the request. The method string must match the protocol name exactly,
    /// because it is the key used to route incoming requests. None of these overloads take
    /// registration options, since resolve requests are not registered per document selector. The
    /// overload whose delegate receives a DocumentLinkCapability wraps the handler in a
    /// RequestCapability handler so the client's capability can be passed in. The two overloads
    /// without a capability go through RequestHandler.For and never see it. The client helpers work
    /// on either ITextDocumentLanguageClient or ILanguageClient. The returned task yields the
    /// resolved link.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DocumentLinkResolveExtensions
    {
        /// <summary>
        /// Registers the handler for <see cref="DocumentLink"/> requests.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageServerRegistry OnDocumentLinkResolve(this ILanguageServerRegistry registry, Func<DocumentLink, Task<DocumentLink>> handler) =>
            registry.AddHandler("documentLink/resolve", RequestHandler.For(handler));

        /// <summary>
        /// Registers the handler for <see cref="DocumentLink"/> requests.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageServerRegistry OnDocumentLinkResolve(this ILanguageServerRegistry registry,
            Func<DocumentLink, CancellationToken, Task<DocumentLink>> handler) =>
            registry.AddHandler("documentLink/resolve", RequestHandler.For(handler));

        /// <summary>
        /// Registers the handler for <see cref="DocumentLink"/> requests.
        /// </summary>
        /// <param name="registry"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static ILanguageServerRegistry OnDocumentLinkResolve(this ILanguageServerRegistry registry,
            Func<DocumentLink, DocumentLinkCapability, CancellationToken, Task<DocumentLink>> handler) =>
            registry.AddHandler("documentLink/resolve",
                new LanguageProtocolDelegatingHandlers.RequestCapability<DocumentLink, DocumentLink, DocumentLinkCapability>(
                    HandlerAdapter<DocumentLinkCapability>.Adapt(handler)
                )
            );

        /// <summary>
        /// Resolves the <see cref="DocumentLink"/> request to IntelliSense support
        /// </summary>
        /// <param name="mediator"></param>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static Task<DocumentLink> ResolveDocumentLink(this ITextDocumentLanguageClient mediator, DocumentLink request,
            CancellationToken cancellationToken = default)
            => mediator.SendRequest(request, cancellationToken);

        /// <summary>
        /// Resolves the <see cref="DocumentLink"/> request to IntelliSense support
        /// </summary>
        /// <param name="mediator"></param>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static Task<DocumentLink> ResolveDocumentLink(this ILanguageClient mediator, DocumentLink request,
            CancellationToken cancellationToken = default)
            => mediator.SendRequest(request, cancellationToken);
    }
}
