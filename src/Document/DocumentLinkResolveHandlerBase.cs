/*
 * Abstract base for documentLink/resolve handlers, which take a DocumentLink and return a
 * DocumentLink, holding a Guid that is reachable only through ICanBeIdentifiedHandler.Id.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document
{
    [ExcludeFromCodeCoverage]
    public abstract class DocumentLinkResolveHandlerBase : AbstractHandlers.RequestCapability<DocumentLink, DocumentLink, DocumentLinkCapability>,
        IDocumentLinkResolveHandler, ICanBeIdentifiedHandler
    {
        private readonly Guid _id;

        protected DocumentLinkResolveHandlerBase(Guid id)
        {
            _id = id;
        }

        /// <summary>
        /// Without an id argument, each instance gets its own new Guid, so two handlers built this
        /// way report distinct ids.
        /// </summary>
        protected DocumentLinkResolveHandlerBase() : this(Guid.NewGuid())
        {
        }

        Guid ICanBeIdentifiedHandler.Id => _id;
    }
}
