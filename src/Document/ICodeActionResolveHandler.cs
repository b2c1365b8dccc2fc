/*
 * Defines the server and client sides of the "codeAction/resolve" request, which takes a
 * CodeAction and returns a CodeAction. A server either subclasses the abstract base, which
 * supplies a handler id, or registers a delegate through one of three extension overloads that all
 * bind under the same method name. The third overload also passes the client's
 * CodeActionCapability to the delegate. A client sends the request through ResolveCodeAction on
 * either client interface.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;
using RequestHandler = OmniSharp.Extensions.JsonRpc.RequestHandler;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document
{
    public interface ICodeActionResolveHandler : IJsonRpcRequestHandler<CodeAction, CodeAction>, ICanBeIdentifiedHandler
    {
    }

    [ExcludeFromCodeCoverage]
    public abstract class CodeActionResolveHandlerBase : AbstractHandlers.RequestCapability<CodeAction, CodeAction, CodeActionCapability>, ICodeActionResolveHandler
    {
        private readonly Guid _id;

        /// <summary>
        /// The id given here is what ICanBeIdentifiedHandler.Id returns; the parameterless
        /// constructor passes a fresh random Guid, so two instances built that way get different
        /// ids.
        /// </summary>
        protected CodeActionResolveHandlerBase(Guid id) => _id = id;
        protected CodeActionResolveHandlerBase() : this(Guid.NewGuid()) { }
        /// <summary>
        /// Explicit implementation, so Id is reachable only through an ICanBeIdentifiedHandler
        /// reference, not on the class itself.
        /// </summary>
        Guid ICanBeIdentifiedHandler.Id => _id;
    }

    [ExcludeFromCodeCoverage]
    public static class CodeActionResolveExtensions
    {
        public static ILanguageServerRegistry OnCodeActionResolve(
            this ILanguageServerRegistry registry,
            Func<CodeAction, Task<CodeAction>> handler
        ) => registry.AddHandler(
            "codeAction/resolve",
            RequestHandler.For(handler)
        );

        public static ILanguageServerRegistry OnCodeActionResolve(
            this ILanguageServerRegistry registry,
            Func<CodeAction, CancellationToken, Task<CodeAction>> handler
        ) => registry.AddHandler(
            "codeAction/resolve",
            RequestHandler.For(handler)
        );

        /// <summary>
        /// Unlike the two overloads above, adapts the delegate's signature with HandlerAdapter and
        /// wraps it in a capability-aware handler, so the delegate receives the
        /// CodeActionCapability along with the request.
        /// </summary>
        public static ILanguageServerRegistry OnCodeActionResolve(
            this ILanguageServerRegistry registry,
            Func<CodeAction, CodeActionCapability, CancellationToken, Task<CodeAction>> handler
        ) => registry.AddHandler(
            "codeAction/resolve",
            new LanguageProtocolDelegatingHandlers.RequestCapability<CodeAction, CodeAction, CodeActionCapability>(HandlerAdapter<CodeActionCapability>.Adapt(handler))
        );

        /// <summary>
        /// No method name is passed; SendRequest receives only the CodeAction and the token.
        /// </summary>
        public static Task<CodeAction>
            ResolveCodeAction(this ITextDocumentLanguageClient mediator, CodeAction request, CancellationToken cancellationToken = default)
            => mediator.SendRequest(request, cancellationToken);

        public static Task<CodeAction>
            ResolveCodeAction(this ILanguageClient mediator, CodeAction request, CancellationToken cancellationToken = default)
            => mediator.SendRequest(request, cancellationToken);
    }
}
