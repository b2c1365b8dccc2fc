/*
 * Lets a language server register a callback for the notebookDocument/didSave notification, and
 * lets a client send it. The six registration overloads accept sync or Task-returning callbacks,
 * optionally with a CancellationToken and the client's NotebookDocumentSyncClientCapabilities.
 * HandlerAdapter turns each into the single delegate form that the delegating Notification handler
 * takes. RegistrationAdapter wraps the nullable registration options delegate, and the result is
 * added to the registry under the didSave method name. The two client methods at the end push a
 * DidSaveNotebookDocumentParams out through SendNotification.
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
/// Coverage tools skip this class because every member only forwards to AddHandler or
/// SendNotification.
/// </summary>
[ExcludeFromCodeCoverage]
public static class DidSaveNotebookDocumentExtensions
{
    /// <summary>
    /// This synchronous callback sees only the save params, with no token and no capabilities.
    /// </summary>
    public static ILanguageServerRegistry OnDidSaveNotebookDocument(
        this ILanguageServerRegistry registry,
        Action<DidSaveNotebookDocumentParams> handler,
        RegistrationOptionsDelegate<NotebookDocumentSyncOptions?, NotebookDocumentSyncClientCapabilities?>? registrationOptions
    )
    {
        // Every overload here registers under the same "notebookDocument/didSave" literal, so a
        // mistyped copy would leave that handler shape listening on a different method. A null
        // registrationOptions is still handed to RegistrationAdapter.
        return registry.AddHandler("notebookDocument/didSave", new LanguageProtocolDelegatingHandlers.Notification<DidSaveNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
            HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<DidSaveNotebookDocumentParams>(handler),
            RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<NotebookDocumentSyncOptions>(registrationOptions)
        ));
    }

    /// <summary>
    /// This Task-returning form suits a callback that does asynchronous work after a notebook is
    /// saved.
    /// </summary>
    public static ILanguageServerRegistry OnDidSaveNotebookDocument(
        this ILanguageServerRegistry registry,
        Func<DidSaveNotebookDocumentParams, Task> handler,
        RegistrationOptionsDelegate<NotebookDocumentSyncOptions?, NotebookDocumentSyncClientCapabilities?>? registrationOptions
    )
    {
        return registry.AddHandler("notebookDocument/didSave", new LanguageProtocolDelegatingHandlers.Notification<DidSaveNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
            HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<DidSaveNotebookDocumentParams>(handler),
            RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<NotebookDocumentSyncOptions>(registrationOptions)
        ));
    }

    /// <summary>
    /// This synchronous form also gets the CancellationToken and can check it during lengthy work.
    /// </summary>
    public static ILanguageServerRegistry OnDidSaveNotebookDocument(
        this ILanguageServerRegistry registry,
        Action<DidSaveNotebookDocumentParams, CancellationToken> handler,
        RegistrationOptionsDelegate<NotebookDocumentSyncOptions?, NotebookDocumentSyncClientCapabilities?>? registrationOptions
    )
    {
        return registry.AddHandler("notebookDocument/didSave", new LanguageProtocolDelegatingHandlers.Notification<DidSaveNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
            HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<DidSaveNotebookDocumentParams>(handler),
            RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<NotebookDocumentSyncOptions>(registrationOptions)
        ));
    }

    /// <summary>
    /// This asynchronous form gets the CancellationToken, which it can pass down to awaited calls.
    /// </summary>
    public static ILanguageServerRegistry OnDidSaveNotebookDocument(
        this ILanguageServerRegistry registry,
        Func<DidSaveNotebookDocumentParams, CancellationToken, Task> handler,
        RegistrationOptionsDelegate<NotebookDocumentSyncOptions?, NotebookDocumentSyncClientCapabilities?>? registrationOptions
    )
    {
        return registry.AddHandler("notebookDocument/didSave", new LanguageProtocolDelegatingHandlers.Notification<DidSaveNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
            HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<DidSaveNotebookDocumentParams>(handler),
            RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<NotebookDocumentSyncOptions>(registrationOptions)
        ));
    }

    /// <summary>
    /// This form also receives NotebookDocumentSyncClientCapabilities, so the callback can adapt to
    /// what the client declared. That value is not part of the save params.
    /// </summary>
    public static ILanguageServerRegistry OnDidSaveNotebookDocument(
        this ILanguageServerRegistry registry,
        Action<DidSaveNotebookDocumentParams, NotebookDocumentSyncClientCapabilities, CancellationToken> handler,
        RegistrationOptionsDelegate<NotebookDocumentSyncOptions?, NotebookDocumentSyncClientCapabilities?>? registrationOptions
    )
    {
        return registry.AddHandler("notebookDocument/didSave", new LanguageProtocolDelegatingHandlers.Notification<DidSaveNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
            HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<DidSaveNotebookDocumentParams>(handler),
            RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<NotebookDocumentSyncOptions>(registrationOptions)
        ));
    }

    /// <summary>
    /// This is the fullest shape: async, with capabilities and a token. The other five are reduced
    /// forms of it.
    /// </summary>
    public static ILanguageServerRegistry OnDidSaveNotebookDocument(
        this ILanguageServerRegistry registry,
        Func<DidSaveNotebookDocumentParams, NotebookDocumentSyncClientCapabilities, CancellationToken, Task> handler,
        RegistrationOptionsDelegate<NotebookDocumentSyncOptions?, NotebookDocumentSyncClientCapabilities?>? registrationOptions
    )
    {
        return registry.AddHandler("notebookDocument/didSave", new LanguageProtocolDelegatingHandlers.Notification<DidSaveNotebookDocumentParams, NotebookDocumentSyncOptions, NotebookDocumentSyncClientCapabilities>(
            HandlerAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<DidSaveNotebookDocumentParams>(handler),
            RegistrationAdapter<NotebookDocumentSyncClientCapabilities>.Adapt<NotebookDocumentSyncOptions>(registrationOptions)
        ));
    }

    /// <summary>
    /// The client sends the save params as a fire-and-forget notification and gets no result back.
    /// </summary>
    public static void DidSaveNotebookDocument(this INotebookDocumentLanguageClient mediator, DidSaveNotebookDocumentParams request) => mediator.SendNotification(request);
    /// <summary>
    /// The same body is exposed on ILanguageClient, so callers without the notebook-specific client
    /// interface can still send didSave.
    /// </summary>
    public static void DidSaveNotebookDocument(this ILanguageClient mediator, DidSaveNotebookDocumentParams request) => mediator.SendNotification(request);
}
