/*
 * Lets a language server register a callback for the notebookDocument/didClose notification, and
 * lets a client send that notification. Each registration overload takes a different callback
 * shape: synchronous or Task-returning, with or without a CancellationToken, and with or without
 * the client's notebook sync capabilities. HandlerAdapter turns each shape into the one delegate
 * type that LanguageProtocolDelegatingHandlers.Notification accepts. RegistrationAdapter does the
 * same for the optional registration options delegate. The finished handler is added to the
 * registry under the method name, and AddHandler's result is returned so registrations can be
 * chained.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document;

/// <summary>
/// ExcludeFromCodeCoverage keeps coverage tools from counting these forwarding overloads, which
/// hold no logic of their own.
/// </summary>
[ExcludeFromCodeCoverage]
public static class DidCloseNotebookDocumentExtensions
{
    /// <summary>
    /// This is the simplest shape: a synchronous callback that gets only the close params, so it
    /// never sees a cancellation token or the client capabilities.
    /// </summary>
    public static ILanguageServerRegistry OnDidCloseNotebookDocument(
        this ILanguageServerRegistry registry,
        Action<DidCloseNotebookDocumentParams> handler,
        RegistrationOptionsDelegate<NotebookDocumentSyncOptions?, NotebookDocumentSyncClientCapabilities?>? registrationOptions
    )
    {
        // The method name string keys the registration, and every overload in this class uses the
        // same literal, so changing one would split didClose handlers across two names.
        // registrationOptions may be null and is still passed to RegistrationAdapter.
        return registry.AddHandler("notebookDocument/didClose", new LanguageProtocolDelegatingHandlers.Notification<DidCloseNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
            HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<DidCloseNotebookDocumentParams>(handler),
            RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<NotebookDocumentSyncOptions>(registrationOptions)
        ));
    }

    /// <summary>
    /// This Task-returning variant suits a callback that does asynchronous cleanup when a notebook
    /// closes.
    /// </summary>
    public static ILanguageServerRegistry OnDidCloseNotebookDocument(
        this ILanguageServerRegistry registry,
        Func<DidCloseNotebookDocumentParams, Task> handler,
        RegistrationOptionsDelegate<NotebookDocumentSyncOptions?, NotebookDocumentSyncClientCapabilities?>? registrationOptions
    )
    {
        return registry.AddHandler("notebookDocument/didClose", new LanguageProtocolDelegatingHandlers.Notification<DidCloseNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
            HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<DidCloseNotebookDocumentParams>(handler),
            RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<NotebookDocumentSyncOptions>(registrationOptions)
        ));
    }

    /// <summary>
    /// This synchronous variant also gets the CancellationToken, so long-running cleanup can stop
    /// early when it is cancelled.
    /// </summary>
    public static ILanguageServerRegistry OnDidCloseNotebookDocument(
        this ILanguageServerRegistry registry,
        Action<DidCloseNotebookDocumentParams, CancellationToken> handler,
        RegistrationOptionsDelegate<NotebookDocumentSyncOptions?, NotebookDocumentSyncClientCapabilities?>? registrationOptions
    )
    {
        return registry.AddHandler("notebookDocument/didClose", new LanguageProtocolDelegatingHandlers.Notification<DidCloseNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
            HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<DidCloseNotebookDocumentParams>(handler),
            RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<NotebookDocumentSyncOptions>(registrationOptions)
        ));
    }

    /// <summary>
    /// This variant is asynchronous and takes the CancellationToken, which suits awaited work that
    /// should respect cancellation.
    /// </summary>
    public static ILanguageServerRegistry OnDidCloseNotebookDocument(
        this ILanguageServerRegistry registry,
        Func<DidCloseNotebookDocumentParams, CancellationToken, Task> handler,
        RegistrationOptionsDelegate<NotebookDocumentSyncOptions?, NotebookDocumentSyncClientCapabilities?>? registrationOptions
    )
    {
        return registry.AddHandler("notebookDocument/didClose", new LanguageProtocolDelegatingHandlers.Notification<DidCloseNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
            HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<DidCloseNotebookDocumentParams>(handler),
            RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<NotebookDocumentSyncOptions>(registrationOptions)
        ));
    }

    /// <summary>
    /// This variant also gets NotebookDocumentSyncClientCapabilities, the type given as the
    /// Notification handler's third generic argument. The callback can use it to change its
    /// behavior based on what the client reported.
    /// </summary>
    public static ILanguageServerRegistry OnDidCloseNotebookDocument(
        this ILanguageServerRegistry registry,
        Action<DidCloseNotebookDocumentParams, NotebookDocumentSyncClientCapabilities, CancellationToken> handler,
        RegistrationOptionsDelegate<NotebookDocumentSyncOptions?, NotebookDocumentSyncClientCapabilities?>? registrationOptions
    )
    {
        return registry.AddHandler("notebookDocument/didClose", new LanguageProtocolDelegatingHandlers.Notification<DidCloseNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
            HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<DidCloseNotebookDocumentParams>(handler),
            RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<NotebookDocumentSyncOptions>(registrationOptions)
        ));
    }

    /// <summary>
    /// This is the fullest shape: asynchronous, with capabilities and a cancellation token. The
    /// other overloads are narrower forms of it.
    /// </summary>
    public static ILanguageServerRegistry OnDidCloseNotebookDocument(
        this ILanguageServerRegistry registry,
        Func<DidCloseNotebookDocumentParams, NotebookDocumentSyncClientCapabilities, CancellationToken, Task> handler,
        RegistrationOptionsDelegate<NotebookDocumentSyncOptions?, NotebookDocumentSyncClientCapabilities?>? registrationOptions
    )
    {
        return registry.AddHandler("notebookDocument/didClose", new LanguageProtocolDelegatingHandlers.Notification<DidCloseNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
            HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<DidCloseNotebookDocumentParams>(handler),
            RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<NotebookDocumentSyncOptions>(registrationOptions)
        ));
    }

    /// <summary>
    /// On the client side, this sends the params as a notification and returns void, because a
    /// notification gets no reply to wait for.
    /// </summary>
    public static void DidCloseNotebookDocument(this INotebookDocumentLanguageClient mediator, DidCloseNotebookDocumentParams request) => mediator.SendNotification(request);

    /// <summary>
    /// It has the same body as the overload above, so code holding only the general ILanguageClient
    /// can send didClose as well.
    /// </summary>
    public static void DidCloseNotebookDocument(this ILanguageClient mediator, DidCloseNotebookDocumentParams request) => mediator.SendNotification(request);
}
