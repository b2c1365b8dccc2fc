/*
 * Each test registers one server handler for a text document notification and sends that
 * notification from the client. The handler is a TaskCompletionSource's SetResult, and the test
 * awaits that task under Connected.Timeout to see what arrived. The sends return nothing to await,
 * so only the completion source shows that the message was delivered.
 */
using OmniSharp.Extensions.LanguageServer.Protocol.Document;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using Xunit;

namespace LanguageProtocol.Tests;

/// <summary>
/// The client's text document notifications reach the server's handlers.
/// </summary>
public class TextDocumentSyncTests
{
    /// <summary>
    /// A shared identifier, used both in the sent params and in the expected values.
    /// </summary>
    private static readonly TextDocumentIdentifier Document = new() { Uri = "file:///a.txt" };

    [Fact]
    public async Task DidOpen_reaches_the_server_handler()
    {
        await using var connected = new Connected();
        // Completed by the server handler. Its task carries the params that the server actually
        // received.
        var received = new TaskCompletionSource<DidOpenTextDocumentParams>();
        connected.Server.OnDidOpenTextDocument(received.SetResult, null!);
        await connected.Start();

        // The notification is sent without awaiting, and delivery is confirmed only through
        // received.
        connected.Client.DidOpenTextDocument(new DidOpenTextDocumentParams
        {
            TextDocument = new TextDocumentItem { Uri = "file:///a.txt", LanguageId = "plaintext", Version = 1, Text = "2026-12-18T10:00:00Z" }
        });

        var opened = await received.Task.WaitAsync(Connected.Timeout);
        // The item is compared against a freshly built item with the same four fields, so every
        // field must survive the trip.
        Assert.Equal(new TextDocumentItem { Uri = "file:///a.txt", LanguageId = "plaintext", Version = 1, Text = "2026-12-18T10:00:00Z" }, opened.TextDocument);
    }

    [Fact]
    public async Task DidChange_reaches_the_server_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<DidChangeTextDocumentParams>();
        connected.Server.OnDidChangeTextDocument(received.SetResult, null);
        await connected.Start();

        connected.Client.DidChangeTextDocument(new DidChangeTextDocumentParams
        {
            TextDocument = new VersionedTextDocumentIdentifier { Uri = "file:///a.txt", Version = 2 },
            ContentChanges = new(new TextDocumentContentChangeEvent { Text = "grüße, 世界 ✓" })
        });

        var changed = await received.Task.WaitAsync(Connected.Timeout);
        // The version set on the identifier arrives as 2.
        Assert.Equal(2, changed.TextDocument.Version);
        // The text must come back character for character.
        Assert.Equal("grüße, 世界 ✓", Assert.Single(changed.ContentChanges).Text);
    }

    [Fact]
    public async Task DidClose_reaches_the_server_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<DidCloseTextDocumentParams>();
        connected.Server.OnDidCloseTextDocument(received.SetResult, null!);
        await connected.Start();

        connected.Client.DidCloseTextDocument(new DidCloseTextDocumentParams { TextDocument = Document });

        Assert.Equal(Document, ( await received.Task.WaitAsync(Connected.Timeout) ).TextDocument);
    }

    [Fact]
    public async Task DidSave_reaches_the_server_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<DidSaveTextDocumentParams>();
        connected.Server.OnDidSaveTextDocument(received.SetResult, null);
        await connected.Start();

        connected.Client.DidSaveTextDocument(new DidSaveTextDocumentParams { TextDocument = Document });

        Assert.Equal(Document, ( await received.Task.WaitAsync(Connected.Timeout) ).TextDocument);
    }

    [Fact]
    public async Task WillSave_reaches_the_server_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<WillSaveTextDocumentParams>();
        connected.Server.OnWillSaveTextDocument(received.SetResult, null);
        await connected.Start();

        // The reason is AfterDelay. The whole params object is compared below, so both the
        // identifier and the reason must match.
        connected.Client.SendWillSaveTextDocument(new WillSaveTextDocumentParams { TextDocument = Document, Reason = TextDocumentSaveReason.AfterDelay });

        Assert.Equal(new WillSaveTextDocumentParams { TextDocument = Document, Reason = TextDocumentSaveReason.AfterDelay }, await received.Task.WaitAsync(Connected.Timeout));
    }
}
