/*
 * Registers handlers for the color-presentation request on a language server registry, and sends
 * that request from a client. The three registration overloads accept handlers with progressively
 * more inputs: the params alone, the params plus a cancellation token, or the params plus a
 * ColorProviderCapability and a token. Each overload registers its handler under the
 * TextDocumentNames.ColorPresentation method name. The two request methods pass a ready-built
 * params object to the client's SendRequest and return its task unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document
{
    [ExcludeFromCodeCoverage]
    public static class ColorPresentationExtensions
    {
        /// <summary>
        /// The simplest overload: RequestHandler.For wraps a delegate that receives only the params
        /// and cannot observe cancellation.
        /// </summary>
        public static ILanguageServerRegistry OnColorPresentation(
            this ILanguageServerRegistry registry,
            Func<ColorPresentationParams, Task<Container<ColorPresentation>?>> handler
        )
        {
            return registry.AddHandler(
                TextDocumentNames.ColorPresentation,
                RequestHandler.For(handler)
            );
        }

        public static ILanguageServerRegistry OnColorPresentation(
            this ILanguageServerRegistry registry,
            Func<ColorPresentationParams, CancellationToken, Task<Container<ColorPresentation>?>>
                handler
        )
        {
            return registry.AddHandler(
                TextDocumentNames.ColorPresentation,
                RequestHandler.For(handler)
            );
        }

        /// <summary>
        /// Unlike the other two overloads, this one goes through HandlerAdapter.Adapt and a
        /// RequestCapability handler, so the delegate is also given a ColorProviderCapability value
        /// alongside the params and token.
        /// </summary>
        public static ILanguageServerRegistry OnColorPresentation(
            this ILanguageServerRegistry registry,
            Func<
                ColorPresentationParams,
                ColorProviderCapability,
                CancellationToken,
                Task<Container<ColorPresentation>?>
            > handler
        )
        {
            return registry.AddHandler(
                TextDocumentNames.ColorPresentation,
                new LanguageProtocolDelegatingHandlers.RequestCapability<
                    ColorPresentationParams,
                    Container<ColorPresentation>?,
                    ColorProviderCapability
                >(HandlerAdapter<ColorProviderCapability>.Adapt(handler))
            );
        }

        /// <summary>
        /// The two request overloads share the same body and differ only in the client interface
        /// they extend; if no token is passed, the request cannot be cancelled.
        /// </summary>
        public static Task<Container<ColorPresentation>?> RequestColorPresentation(
            this ITextDocumentLanguageClient mediator,
            ColorPresentationParams request,
            CancellationToken cancellationToken = default
        )
        {
            return mediator.SendRequest(request, cancellationToken);
        }

        public static Task<Container<ColorPresentation>?> RequestColorPresentation(
            this ILanguageClient mediator,
            ColorPresentationParams request,
            CancellationToken cancellationToken = default
        )
        {
            return mediator.SendRequest(request, cancellationToken);
        }
    }
}
