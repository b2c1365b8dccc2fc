/*
 * Runs the server side of the protocol on LanguageProtocolEndpoint and catches a few lifecycle
 * methods before the base dispatch sees them. On initialize it stores the client's capabilities
 * and computes a registration for each handler that implements IRegistration. On initialized it
 * sends all of those to the client in one request. The same registrations later decide which of
 * several workspace/executeCommand handlers gets a call. Handlers must therefore be added before
 * the client sends initialize, or they are never announced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Server;

/// <summary>
/// A language server over an input and an output stream: register handlers on it, then start it.
/// It answers initialize, registers its handlers' options with the client on initialized, answers
/// shutdown and stops on exit; every other method goes to the handlers registered under it.
/// </summary>
public class LanguageServer : LanguageProtocolEndpoint, ILanguageServerRegistry, ILanguageServer
{
    /// <summary>
    /// Holds only the ProgressManager, so a handler factory can resolve nothing else from it.
    /// </summary>
    private readonly IServiceProvider _services;
    /// <summary>
    /// Completed by the exit notification. RunContinuationsAsynchronously keeps Start's
    /// continuation from running inline on the thread that handles exit.
    /// </summary>
    private readonly TaskCompletionSource _exit = new(TaskCreationOptions.RunContinuationsAsynchronously);
    /// <summary>
    /// Keyed by handler instance, so Choose can find a handler's options. It is empty until
    /// initialize replaces it wholesale.
    /// </summary>
    private Dictionary<IJsonRpcHandler, Registration> _registrations = new();

    public LanguageServer(Stream input, Stream output) : base(input, output) =>
        _services = new ServiceCollection().AddSingleton(ProgressManager).BuildServiceProvider();

    public ILanguageServerRegistry AddHandler(string method, IJsonRpcHandler handler, JsonRpcHandlerOptions? options = null)
    {
        Register(method, handler);
        return this;
    }

    /// <summary>
    /// The factory runs at once, at registration time, against the provider built in the
    /// constructor.
    /// </summary>
    public ILanguageServerRegistry AddHandler(string method, JsonRpcHandlerFactory handlerFactory, JsonRpcHandlerOptions? options = null) =>
        AddHandler(method, handlerFactory(_services), options);

    /// <summary>
    /// Serves until the input ends or the client sends exit.
    /// </summary>
    public async Task Start() => await await Task.WhenAny(Run(), _exit.Task).ConfigureAwait(false);

    protected override Task<JToken?> Request(string method, JToken? @params, CancellationToken cancellationToken)
    {
        switch (method)
        {
            case "initialize":
                // SetCapabilities must run before the registrations are computed, because
                // RegistrationOf passes ClientCapabilities into each GetRegistrationOptions call.
                // Initialize must carry params; without them the ToObject call fails.
                SetCapabilities(@params!.ToObject<InitializeParams>(Serializer.Instance)!.Capabilities);
                // Handlers that yield no registration are dropped here, so the client never hears
                // of them.
                _registrations = Handlers.Select(registered => (registered.Handler, Registration: RegistrationOf(registered.Method, registered.Handler)))
                                         .Where(registered => registered.Registration is not null)
                                         .ToDictionary(registered => registered.Handler, registered => registered.Registration!);
                // The answer is a default InitializeResult. Handlers reach the client through
                // registration on initialized instead.
                return Task.FromResult<JToken?>(JToken.FromObject(new InitializeResult(), Serializer.Instance));
            case "shutdown":
                // Shutdown answers with a null result and does not stop serving; only exit does
                // that.
                return Task.FromResult<JToken?>(null);
            default:
                return base.Request(method, @params, cancellationToken);
        }
    }

    protected override Task Notify(string method, JToken? @params)
    {
        switch (method)
        {
            case "initialized":
                // The registration request is not awaited, so handling initialized returns at
                // once. Nothing is sent when no handler produced a registration.
                if (_registrations.Count > 0) _ = SendRequest(new RegistrationParams { Registrations = new RegistrationContainer(_registrations.Values) });
                return Task.CompletedTask;
            case "exit":
                // TrySetResult keeps a second exit from throwing.
                _exit.TrySetResult();
                return Task.CompletedTask;
            default:
                return base.Notify(method, @params);
        }
    }

    /// <summary>
    /// Of several workspace/executeCommand handlers, the one whose registration options list the
    /// command answers.
    /// </summary>
    protected override IJsonRpcHandler Choose(string method, JToken? @params, IReadOnlyList<IJsonRpcHandler> handlers)
    {
        // Every other method, and a single candidate, keeps the base choice.
        if (method != "workspace/executeCommand" || handlers.Count == 1) return base.Choose(method, @params, handlers);
        // Absent params, or a missing command, give null here.
        var command = (string?) @params?["command"];
        // The first handler whose ExecuteCommandRegistrationOptions list the command wins. For
        // example, with A listing run and B listing build, build goes to B and test throws
        // InternalError.
        return handlers.FirstOrDefault(
            handler => _registrations.GetValueOrDefault(handler)?.RegisterOptions is ExecuteCommandRegistrationOptions options && options.Commands.Contains(command)
        ) ?? throw new JsonRpcException(JsonRpcException.InternalError, $"No handler lists the command {command}.");
    }

    /// <summary>
    /// Builds the registration from the handler's first IRegistration&lt;,&gt; interface, or
    /// returns null when it has none.
    /// </summary>
    private Registration? RegistrationOf(string method, IJsonRpcHandler handler)
    {
        var registration = GenericInterfaces(handler, typeof(IRegistration<,>)).FirstOrDefault();
        if (registration is null) return null;
        // Called through reflection with the capability found for the interface's second type
        // argument and the full client capabilities.
        var options = registration.GetMethod(nameof(IRegistration<object, object>.GetRegistrationOptions))!
                                  .Invoke(handler, [FindCapability(registration.GetGenericArguments()[1]), ClientCapabilities]);
        // The handler's own Id is used when it has one; otherwise each registration gets a fresh
        // Guid.
        return new Registration
        {
            Id = ( handler as ICanBeIdentifiedHandler )?.Id.ToString() ?? Guid.NewGuid().ToString(),
            Method = method,
            RegisterOptions = options
        };
    }
}
