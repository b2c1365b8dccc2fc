/*
 * Each test registers a client handler for one server refresh notification, sends that
 * notification from the server, and waits for the handler to run. A TaskCompletionSource links the
 * two sides: its SetResult is the handler, and the test awaits its task with Connected.Timeout.
 * The handler is registered before Start, as in every test here.
 */
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Workspace;
using Xunit;

namespace LanguageProtocol.Tests;

/// <summary>
/// The server's refresh notifications reach the client's handlers.
/// </summary>
public class RefreshTests
{
    [Fact]
    public async Task DiagnosticRefresh_reaches_the_client_handler()
    {
        await using var connected = new Connected();
        // Completed by the client handler with the params it received.
        var received = new TaskCompletionSource<DiagnosticRefreshParams>();
        // SetResult is the handler itself. A second call of it would throw, so a duplicate
        // delivery would fault.
        connected.Client.OnDiagnosticRefresh(received.SetResult);
        await connected.Start();

        // This is a notification, so there is no response to await. Arrival is observed through
        // the task alone.
        connected.Server.SendDiagnosticRefresh(new DiagnosticRefreshParams());

        // Fails the test after the timeout if the client never receives the notification.
        await received.Task.WaitAsync(Connected.Timeout);
    }

    [Fact]
    public async Task SemanticTokensRefresh_reaches_the_client_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<SemanticTokensRefreshParams>();
        connected.Client.OnSemanticTokensRefresh(received.SetResult);
        await connected.Start();

        connected.Server.SendSemanticTokensRefresh(new SemanticTokensRefreshParams());

        await received.Task.WaitAsync(Connected.Timeout);
    }

    [Fact]
    public async Task InlayHintRefresh_reaches_the_client_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<InlayHintRefreshParams>();
        connected.Client.OnInlayHintRefresh(received.SetResult);
        await connected.Start();

        connected.Server.SendInlayHintRefresh(new InlayHintRefreshParams());

        await received.Task.WaitAsync(Connected.Timeout);
    }

    [Fact]
    public async Task InlineValueRefresh_reaches_the_client_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<InlineValueRefreshParams>();
        connected.Client.OnInlineValueRefresh(received.SetResult);
        await connected.Start();

        connected.Server.SendInlineValueRefresh(new InlineValueRefreshParams());

        await received.Task.WaitAsync(Connected.Timeout);
    }
}
