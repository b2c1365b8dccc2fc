/*
 * Declares the code lens request contract and abstract bases that handle both producing a list of
 * lenses and resolving a single lens in one class. The non-generic bases carry a handler id and
 * leave both Handle methods to subclasses. The generic bases over T seal those methods and forward
 * to methods that work with typed CodeLens<T> values, converting between the typed and untyped
 * forms. The partial-result variants stream batches of lenses through an observer and need an
 * IProgressManager at construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Document;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Progress;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;
using RequestHandler = OmniSharp.Extensions.JsonRpc.RequestHandler;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document
{
    public interface ICodeLensHandler : IJsonRpcRequestHandler<CodeLensParams, CodeLensContainer>
    {
    }

    [ExcludeFromCodeCoverage]
    public abstract class CodeLensHandlerBase : AbstractHandlers.Request<CodeLensParams, CodeLensContainer, CodeLensRegistrationOptions, CodeLensCapability>, ICodeLensHandler, ICodeLensResolveHandler
    {
        private readonly Guid _id;
        /// <summary>
        /// The resolve half of ICodeLensResolveHandler; the list half is declared by the Request
        /// base class.
        /// </summary>
        public abstract Task<CodeLens> Handle(CodeLens request, CancellationToken cancellationToken);

        protected CodeLensHandlerBase(Guid id) => _id = id;
        protected CodeLensHandlerBase() : this(Guid.NewGuid()) { }
        Guid ICanBeIdentifiedHandler.Id => _id;
    }

    [ExcludeFromCodeCoverage]
    public abstract class CodeLensHandlerBase<T> : CodeLensHandlerBase
        where T : class, IHandlerIdentity
    {
        protected abstract Task<CodeLensContainer<T>> HandleParams(CodeLensParams request, CancellationToken cancellationToken);

        protected abstract Task<CodeLens<T>> HandleResolve(CodeLens<T> request, CancellationToken cancellationToken);

        protected CodeLensHandlerBase(Guid id) : base(id) { }
        protected CodeLensHandlerBase() : this(Guid.NewGuid()) { }

        /// <summary>
        /// Sealed so that subclasses implement HandleParams instead; the awaited
        /// CodeLensContainer&lt;T&gt; is converted to the untyped CodeLensContainer on return.
        /// </summary>
        public sealed override async Task<CodeLensContainer> Handle(CodeLensParams request, CancellationToken cancellationToken)
        {
            return (await HandleParams(request, cancellationToken).ConfigureAwait(false))!;
        }

        public sealed override async Task<CodeLens> Handle(CodeLens request, CancellationToken cancellationToken)
        {
            // The cast turns the incoming untyped lens into CodeLens<T> before HandleResolve sees
            // it, and the typed result is converted back to CodeLens on return.
            return (await HandleResolve((CodeLens<T>) request, cancellationToken).ConfigureAwait(false))!;
        }
    }

    [ExcludeFromCodeCoverage]
    public abstract class CodeLensPartialHandlerBase : AbstractHandlers.PartialResults<CodeLensParams, CodeLensContainer, CodeLens, CodeLensRegistrationOptions,
        CodeLensCapability>, ICodeLensHandler, ICodeLensResolveHandler
    {
        private readonly Guid _id;
        public abstract Task<CodeLens> Handle(CodeLens request, CancellationToken cancellationToken);

        /// <summary>
        /// Passes the progress manager and CodeLensContainer.From to the partial-results base, and
        /// stores the id that ICanBeIdentifiedHandler.Id returns.
        /// </summary>
        protected CodeLensPartialHandlerBase(Guid id, IProgressManager progressManager) : base(progressManager, CodeLensContainer.From) => _id = id;
        protected CodeLensPartialHandlerBase(IProgressManager progressManager) : this(Guid.NewGuid(), progressManager) { }
        Guid ICanBeIdentifiedHandler.Id => _id;
    }

    [ExcludeFromCodeCoverage]
    public abstract class CodeLensPartialHandlerBase<T> : CodeLensPartialHandlerBase
        where T : class, IHandlerIdentity
    {
        /// <summary>
        /// Subclasses push each batch of typed lenses to results, a sequence of CodeLens&lt;T&gt;
        /// per call.
        /// </summary>
        protected abstract void Handle(CodeLensParams request, IObserver<IEnumerable<CodeLens<T>>> results, CancellationToken cancellationToken);

        protected abstract Task<CodeLens<T>> HandleResolve(CodeLens<T> request, CancellationToken cancellationToken);

        protected CodeLensPartialHandlerBase(Guid id, IProgressManager progressManager) : base(id, progressManager) { }
        protected CodeLensPartialHandlerBase(IProgressManager progressManager) : this(Guid.NewGuid(), progressManager) { }

        protected sealed override void Handle(CodeLensParams request, IObserver<IEnumerable<CodeLens>> results, CancellationToken cancellationToken)
        {
            // Wraps the untyped observer so that typed batches from the overload above go through
            // CodeLens.From before reaching it.
            Handle(request, new LanguageProtocolDelegatingHandlers.TypedPartialObserver<CodeLens<T>, CodeLens>(results, CodeLens.From), cancellationToken);
        }

        public sealed override async Task<CodeLens> Handle(CodeLens request, CancellationToken cancellationToken)
        {
            // Same conversion path as the non-partial generic base: cast in, typed resolve,
            // convert back to CodeLens.
            return (await HandleResolve((CodeLens<T>) request, cancellationToken).ConfigureAwait(false))!;
        }
    }
}
