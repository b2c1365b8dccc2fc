/*
 * Each test registers a server handler for one workspace notification and sends it from the
 * client. The handler's TaskCompletionSource is then awaited under Connected.Timeout to check what
 * arrived. Settings, file events, creations and renames are each checked for one value carried
 * intact.
 */
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Workspace;
using Xunit;

namespace LanguageProtocol.Tests;

/// <summary>
/// The client's workspace notifications reach the server's handlers.
/// </summary>
public class WorkspaceNotificationTests
{
    [Fact]
    public async Task DidChangeConfiguration_reaches_the_server_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<DidChangeConfigurationParams>();
        // This registration takes only the handler, with no registration options argument.
        connected.Server.OnDidChangeConfiguration(received.SetResult);
        await connected.Start();

        // Settings travel as a JSON object holding one entry, tabSize = 4.
        connected.Client.DidChangeConfiguration(new DidChangeConfigurationParams { Settings = new JObject { ["tabSize"] = 4 } });

        // The value is read back out of the received JSON and converted to int before it is
        // compared.
        Assert.Equal(4, (int) ( await received.Task.WaitAsync(Connected.Timeout) ).Settings!["tabSize"]!);
    }

    [Fact]
    public async Task DidChangeWatchedFiles_reaches_the_server_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<DidChangeWatchedFilesParams>();
        connected.Server.OnDidChangeWatchedFiles(received.SetResult, null!);
        await connected.Start();

        // One deleted-file event is sent, and it must arrive as the only change.
        connected.Client.DidChangeWatchedFiles(new DidChangeWatchedFilesParams
        {
            Changes = new(new FileEvent { Uri = "file:///a.txt", Type = FileChangeType.Deleted })
        });

        var change = Assert.Single(( await received.Task.WaitAsync(Connected.Timeout) ).Changes);
        // The received event is compared by value with a rebuilt one, so both the URI and the
        // change type must match.
        Assert.Equal(new FileEvent { Uri = "file:///a.txt", Type = FileChangeType.Deleted }, change);
    }

    [Fact]
    public async Task DidCreateFiles_reaches_the_server_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<DidCreateFileParams>();
        connected.Server.OnDidCreateFile(received.SetResult, null);
        await connected.Start();

        // A single created file whose URI is checked on arrival.
        connected.Client.DidCreateFile(new DidCreateFileParams { Files = new(new FileCreate { Uri = "file:///new.txt" }) });

        Assert.Equal("file:///new.txt", Assert.Single(( await received.Task.WaitAsync(Connected.Timeout) ).Files).Uri);
    }

    [Fact]
    public async Task DidRenameFiles_reaches_the_server_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<DidRenameFileParams>();
        connected.Server.OnDidRenameFile(received.SetResult, null!);
        await connected.Start();

        connected.Client.DidRenameFile(new DidRenameFileParams { Files = new(new FileRename { OldUri = "file:///a.txt", NewUri = "file:///b.txt" }) });

        var rename = Assert.Single(( await received.Task.WaitAsync(Connected.Timeout) ).Files);
        // Both the old and the new URI must come through in the one rename.
        Assert.Equal(new FileRename { OldUri = "file:///a.txt", NewUri = "file:///b.txt" }, rename);
    }
}
