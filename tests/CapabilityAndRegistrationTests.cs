/*
 * Both tests join a server and a client through Connected with the shared Capabilities. They add
 * handlers before Start, so the server sees them at initialize. Each test then waits on
 * TaskCompletionSources for at most Connected.Timeout. The first checks that handlers on both
 * sides get their part of the capabilities. The second catches the client/registerCapability
 * request and inspects each registration in it.
 */
using MediatR;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Document;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Workspace;
using Xunit;

namespace LanguageProtocol.Tests;

/// <summary>
/// Handlers receive the capabilities the client sent, and the client receives the
/// registration options computed from them.
/// </summary>
public class CapabilityAndRegistrationTests
{
    /// <summary>
    /// Only synchronization and semantic-token refresh are set. DidSave = true is what makes the
    /// didChange options in the second test choose Full.
    /// </summary>
    private static readonly ClientCapabilities Capabilities = new()
    {
        TextDocument = new TextDocumentClientCapabilities { Synchronization = new SynchronizationCapability { DidSave = true, DynamicRegistration = true } },
        Workspace = new WorkspaceClientCapabilities { SemanticTokens = new SemanticTokensWorkspaceCapability { RefreshSupport = true } }
    };

    [Fact]
    public async Task Handlers_receive_the_capability_the_client_sent()
    {
        await using var connected = new Connected(Capabilities);
        var opened = new TaskCompletionSource<SynchronizationCapability>();
        var changed = new TaskCompletionSource<TextSynchronizationCapability>();
        var refreshed = new TaskCompletionSource<SemanticTokensWorkspaceCapability>();
        // Each handler completes its source with the capability it was given, so the asserts see
        // exactly what was passed in.
        connected.Server.OnDidOpenTextDocument((_, capability, _) => opened.SetResult(capability), null!);
        connected.Server.OnDidChangeTextDocument((_, capability, _) => changed.SetResult(capability), null);
        connected.Client.OnSemanticTokensRefresh((_, capability, _) => refreshed.SetResult(capability));
        await connected.Start();

        connected.Client.DidOpenTextDocument(new DidOpenTextDocumentParams { TextDocument = new TextDocumentItem { Uri = "file:///a.txt", Text = "" } });
        connected.Client.DidChangeTextDocument(new DidChangeTextDocumentParams { TextDocument = new VersionedTextDocumentIdentifier { Uri = "file:///a.txt" } });
        // The refresh goes from server to client, so the client-side handler is checked as well.
        connected.Server.SendSemanticTokensRefresh(new SemanticTokensRefreshParams());

        // The server's capabilities arrived over the wire as a copy, so they are compared by
        // value.
        Assert.Equal(Capabilities.TextDocument!.Synchronization, await opened.Task.WaitAsync(Connected.Timeout));
        Assert.Equal(Capabilities.TextDocument.Synchronization, await changed.Task.WaitAsync(Connected.Timeout));
        // Same requires the client to hand over the very instance it was built with, which never
        // left its side.
        Assert.Same(Capabilities.Workspace!.SemanticTokens, await refreshed.Task.WaitAsync(Connected.Timeout));
    }

    [Fact]
    public async Task The_client_receives_one_registration_per_handler_with_options()
    {
        await using var connected = new Connected(Capabilities);
        var received = new TaskCompletionSource<RegistrationParams>();
        // Added before Start so the request sent on initialized is caught.
        connected.Client.AddHandler(
            "client/registerCapability", RequestHandler.For<RegistrationParams, Unit>(
                request =>
                {
                    received.SetResult(request);
                    return Task.FromResult(Unit.Value);
                }
            )
        );
        // The options factory turns the client's DidSave = true into SyncKind Full; with DidSave
        // false it would give None.
        connected.Server.OnDidChangeTextDocument(
            _ => { }, (capability, _) => new TextDocumentChangeRegistrationOptions { SyncKind = capability.DidSave ? TextDocumentSyncKind.Full : TextDocumentSyncKind.None }
        );
        connected.Server.OnDidOpenTextDocument(_ => { }, null!);
        // The assert below expects no registration for this handler.
        connected.Server.OnDidChangeConfiguration(_ => { });
        await connected.Start();

        // Sorting by method puts didChange at index 0 and didOpen at 1, whatever order the server
        // sent them in.
        var registrations = ( await received.Task.WaitAsync(Connected.Timeout) ).Registrations.OrderBy(registration => registration.Method).ToList();

        Assert.Equal(["textDocument/didChange", "textDocument/didOpen"], registrations.Select(registration => registration.Method));
        // Full shows that the client's capability reached the options factory.
        Assert.Equal((int) TextDocumentSyncKind.Full, (int) ( (JObject) registrations[0].RegisterOptions! )["syncKind"]!);
        // The didOpen handler, given null!, still registers, with options holding only a null
        // documentSelector.
        Assert.Equal(JObject.Parse("""{"documentSelector":null}"""), registrations[1].RegisterOptions as JObject, JToken.EqualityComparer);
        // The two registrations must carry distinct ids.
        Assert.NotEqual(registrations[0].Id, registrations[1].Id);
    }
}
