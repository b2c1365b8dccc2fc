using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Progress;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization;

namespace OmniSharp.Extensions.LanguageServer.Protocol;

/// <summary>
/// One end of a language protocol connection, server or client: it holds the handlers registered
/// under each method and dispatches to them what arrives, and it sends through the connection.
/// Notifications are handled one after another in the order they arrive, each by every handler of
/// its method; a request is answered by one handler once the notifications before it are handled,
/// while other requests run.
/// </summary>
public abstract class LanguageProtocolEndpoint : ILanguageProtocolProxy
{
    private readonly Connection _connection;
    private readonly ProgressManager _progressManager;
    private readonly List<(string Method, IJsonRpcHandler Handler)> _handlers = new();
    private Task _notifications = Task.CompletedTask;

    protected LanguageProtocolEndpoint(Stream input, Stream output)
    {
        _connection = new Connection(input, output, OnRequest, OnNotification);
        _progressManager = new ProgressManager(this);
    }

    public IProgressManager ProgressManager => _progressManager;

    protected ClientCapabilities ClientCapabilities { get; private set; } = new();

    /// <summary>
    /// Each handler once, with the first method it was registered under.
    /// </summary>
    protected IEnumerable<(string Method, IJsonRpcHandler Handler)> Handlers => _handlers.DistinctBy(registered => registered.Handler);

    public void SendNotification(IRequest notification) => _connection.SendNotification(MethodOf(notification), ToJson(notification));

    public async Task<TResponse> SendRequest<TResponse>(IRequest<TResponse> request, CancellationToken cancellationToken = default)
    {
        var result = await _connection.SendRequest(MethodOf(request), ToJson(request), cancellationToken).ConfigureAwait(false);
        return result is null || result.Type == JTokenType.Null ? default! : result.ToObject<TResponse>(Serializer.Instance)!;
    }

    protected void Register(string method, IJsonRpcHandler handler) => _handlers.Add((method, handler));

    protected Task Run() => _connection.Run();

    /// <summary>
    /// Keeps the client's capabilities and hands each capability-aware handler its own.
    /// </summary>
    protected void SetCapabilities(ClientCapabilities capabilities)
    {
        ClientCapabilities = capabilities;
        foreach (var (_, handler) in Handlers)
        {
            foreach (var capability in GenericInterfaces(handler, typeof(ICapability<>)))
            {
                capability.GetMethod(nameof(ICapability<object>.SetCapability))!
                          .Invoke(handler, [FindCapability(capability.GetGenericArguments()[0])]);
            }
        }
    }

    /// <summary>
    /// The capability of the given type among the client's capabilities, or a default one when the
    /// client sent none.
    /// </summary>
    protected object FindCapability(Type type) =>
        new object?[] { ClientCapabilities.TextDocument, ClientCapabilities.Workspace, ClientCapabilities.NotebookDocument }
           .OfType<object>()
           .SelectMany(part => part.GetType().GetProperties().Select(property => property.GetValue(part)))
           .FirstOrDefault(type.IsInstanceOfType) ?? Activator.CreateInstance(type)!;

    protected static IEnumerable<Type> GenericInterfaces(IJsonRpcHandler handler, Type definition) =>
        handler.GetType().GetInterfaces().Where(type => type.IsGenericType && type.GetGenericTypeDefinition() == definition);

    /// <summary>
    /// The handler, of those registered under its method, that answers a request.
    /// </summary>
    protected virtual IJsonRpcHandler Choose(string method, JToken? @params, IReadOnlyList<IJsonRpcHandler> handlers) => handlers[0];

    protected virtual async Task<JToken?> Request(string method, JToken? @params, CancellationToken cancellationToken)
    {
        var handlers = HandlersOf(method);
        if (handlers.Count == 0) throw new JsonRpcException(JsonRpcException.MethodNotFound, $"Method not found: {method}");
        var result = await Invoke(Choose(method, @params, handlers), method, @params, cancellationToken).ConfigureAwait(false);
        return result is null or Unit ? null : JToken.FromObject(result, Serializer.Instance);
    }

    protected virtual async Task Notify(string method, JToken? @params)
    {
        foreach (var handler in HandlersOf(method))
        {
            try
            {
                await Invoke(handler, method, @params, CancellationToken.None).ConfigureAwait(false);
            }
            catch
            {
                // A notification has no one to answer; the next handler still gets it.
            }
        }
    }

    private Task<JToken?> OnRequest(string method, JToken? @params, CancellationToken cancellationToken) =>
        _notifications.ContinueWith(_ => Request(method, @params, cancellationToken), TaskScheduler.Default).Unwrap();

    private void OnNotification(string method, JToken? @params)
    {
        if (method == "$/progress")
        {
            // Handled at once, so that a request's partial results are in before its response.
            if (@params?.ToObject<ProgressParams>(Serializer.Instance) is { } progress) _progressManager.OnProgress(progress);
            return;
        }
        _notifications = _notifications.ContinueWith(_ => Notify(method, @params), TaskScheduler.Default).Unwrap();
    }

    private List<IJsonRpcHandler> HandlersOf(string method) =>
        _handlers.Where(registered => registered.Method == method).Select(registered => registered.Handler).ToList();

    /// <summary>
    /// Calls the handler's Handle whose params type carries the method, or its only one.
    /// </summary>
    private static async Task<object?> Invoke(IJsonRpcHandler handler, string method, JToken? @params, CancellationToken cancellationToken)
    {
        var handles = GenericInterfaces(handler, typeof(IRequestHandler<,>)).Concat(GenericInterfaces(handler, typeof(IRequestHandler<>))).ToList();
        var handle = handles.FirstOrDefault(type => MethodAttribute.From(type.GetGenericArguments()[0]) == method) ?? handles[0];
        var paramsType = handle.GetGenericArguments()[0];
        var request = @params is null ? Activator.CreateInstance(paramsType) : @params.ToObject(paramsType, Serializer.Instance);
        var task = (Task) handle.GetMethod("Handle")!.Invoke(handler, BindingFlags.DoNotWrapExceptions, null, [request, cancellationToken], null)!;
        await task.ConfigureAwait(false);
        return handle.GetGenericArguments().Length == 2 ? task.GetType().GetProperty("Result")!.GetValue(task) : null;
    }

    private static string MethodOf(object request) =>
        MethodAttribute.From(request.GetType()) ?? throw new ArgumentException($"{request.GetType().Name} names no method.", nameof(request));

    private static JToken ToJson(object request) => JToken.FromObject(request, Serializer.Instance);
}
