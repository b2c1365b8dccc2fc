/*
 * Registers server-side handlers for the workspace/executeCommand request, lets a client send that
 * request, and provides abstract base classes for handler types. Unlike the notification
 * extensions, the handler is wrapped in a Request, so the client's ExecuteCommand returns a Task
 * it can await. Every registration overload takes a Task-returning handler plus a
 * registration-options delegate, both adapted on ExecuteCommandCapability. The base classes fix
 * the request handler's generic arguments for untyped and typed command results.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;
using OmniSharp.Extensions.LanguageServer.Protocol.Workspace;

// ReSharper disable once CheckNamespace
namespace OmniSharp.Extensions.LanguageServer.Protocol.Workspace
{

    [ExcludeFromCodeCoverage]
    public static class ExecuteCommandExtensions
    {
        /// <summary>
        /// Only Task-returning handler shapes are offered here; this one takes the params alone.
        /// </summary>
        public static ILanguageServerRegistry OnExecuteCommand(
            this ILanguageServerRegistry registry, Func<ExecuteCommandParams, Task> handler,
            RegistrationOptionsDelegate<ExecuteCommandRegistrationOptions, ExecuteCommandCapability> registrationOptions
            )
        {
            // Registered as a Request rather than a Notification, so a reply goes back to the
            // client. The handler's Task carries no value.
            return registry.AddHandler("workspace/executeCommand",
                new LanguageProtocolDelegatingHandlers.Request<ExecuteCommandParams, ExecuteCommandRegistrationOptions, ExecuteCommandCapability>(
                    HandlerAdapter<ExecuteCommandCapability>.Adapt(handler),
                    RegistrationAdapter<ExecuteCommandCapability>.Adapt(registrationOptions))
            );
        }

        /// <summary>
        /// Same registration, with a handler that also takes a CancellationToken.
        /// </summary>
        public static ILanguageServerRegistry OnExecuteCommand(
            this ILanguageServerRegistry registry, Func<ExecuteCommandParams, CancellationToken, Task> handler,
            RegistrationOptionsDelegate<ExecuteCommandRegistrationOptions, ExecuteCommandCapability> registrationOptions
            )
        {
            return registry.AddHandler("workspace/executeCommand",
                new LanguageProtocolDelegatingHandlers.Request<ExecuteCommandParams, ExecuteCommandRegistrationOptions, ExecuteCommandCapability>(
                    HandlerAdapter<ExecuteCommandCapability>.Adapt(handler),
                    RegistrationAdapter<ExecuteCommandCapability>.Adapt(registrationOptions))
            );
        }

        /// <summary>
        /// Capability-aware shape: along with the params, the handler receives the client's
        /// ExecuteCommandCapability and a CancellationToken.
        /// </summary>
        public static ILanguageServerRegistry OnExecuteCommand(
            this ILanguageServerRegistry registry, Func<ExecuteCommandParams, ExecuteCommandCapability, CancellationToken, Task> handler,
            RegistrationOptionsDelegate<ExecuteCommandRegistrationOptions, ExecuteCommandCapability> registrationOptions
            )
        {
            return registry.AddHandler("workspace/executeCommand",
                new LanguageProtocolDelegatingHandlers.Request<ExecuteCommandParams, ExecuteCommandRegistrationOptions, ExecuteCommandCapability>(
                    HandlerAdapter<ExecuteCommandCapability>.Adapt(handler),
                    RegistrationAdapter<ExecuteCommandCapability>.Adapt(registrationOptions))
            );
        }

        /// <summary>
        /// The token defaults to one that is never cancelled, so a caller that omits it cannot
        /// cancel the request. The returned Task carries no result value.
        /// </summary>
        public static Task ExecuteCommand(
            this IWorkspaceLanguageClient mediator, ExecuteCommandParams request, CancellationToken cancellationToken = default
        )
        {
            return mediator.SendRequest(request, cancellationToken);
        }

        /// <summary>
        /// Forwards the same request through a general ILanguageClient.
        /// </summary>
        public static Task ExecuteCommand(
            this ILanguageClient mediator, ExecuteCommandParams request, CancellationToken cancellationToken = default
        )
        {
            return mediator.SendRequest(request, cancellationToken);
        }
    }

    /// <summary>
    /// Base for command handlers with no typed result. The response type is MediatR's Unit, its
    /// empty value, and the class also implements IExecuteCommandHandler.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class ExecuteCommandHandlerBase : AbstractHandlers.Request<ExecuteCommandParams, Unit, ExecuteCommandRegistrationOptions, ExecuteCommandCapability>, IExecuteCommandHandler
    {
        /// <summary>
        /// The constructor is protected on an abstract class, so only subclasses can construct it.
        /// </summary>
        protected ExecuteCommandHandlerBase()
        {
        }
    }
    /// <summary>
    /// Typed variant: T is both the payload type of ExecuteCommandParams&lt;T&gt; and the response
    /// type, and the class implements IExecuteCommandHandler&lt;T&gt;.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class ExecuteCommandHandlerBase<T> : AbstractHandlers.Request<ExecuteCommandParams<T>, T, ExecuteCommandRegistrationOptions, ExecuteCommandCapability>, IExecuteCommandHandler<T>
    {
        protected ExecuteCommandHandlerBase()
        {
        }
    }
}
