/*
 * Each test starts a Connected pair with default capabilities and puts handlers on the server.
 * Help is one fixed signature help request, reused throughout. The tests check the error code a
 * failed request carries and that a client cancel reaches the handler's token. They also check
 * that ending the input fails a pending request and stops the server. Finally, notifications must
 * run in the order sent, before a later request.
 */
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Document;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using Xunit;

namespace LanguageProtocol.Tests;

/// <summary>
/// The rules of the connection that every request and notification rests on: errors,
/// cancellation and the order of notifications.
/// </summary>
public class ConnectionTests
{
    private static readonly SignatureHelpParams Help = new() { TextDocument = new TextDocumentIdentifier { Uri = "file:///a.txt" }, Position = new Position() };

    [Fact]
    public async Task A_method_without_handler_is_answered_with_method_not_found()
    {
        await using var connected = new Connected();
        await connected.Start();

        // No signatureHelp handler was added, so the base dispatch finds none.
        var error = await Assert.ThrowsAsync<JsonRpcException>(() => connected.Client.RequestSignatureHelp(Help));

        Assert.Equal(JsonRpcException.MethodNotFound, error.Code);
    }

    [Fact]
    public async Task A_handler_that_throws_is_answered_with_internal_error_and_its_message()
    {
        await using var connected = new Connected();
        connected.Server.OnSignatureHelp(_ => throw new InvalidOperationException("no signature here"), null);
        await connected.Start();

        var error = await Assert.ThrowsAsync<JsonRpcException>(() => connected.Client.RequestSignatureHelp(Help));

        // Code and message are compared together, so the handler's exception text must come
        // through unchanged.
        Assert.Equal((JsonRpcException.InternalError, "no signature here"), (error.Code, error.Message));
    }

    [Fact]
    public async Task A_cancelled_request_cancels_the_handler_token()
    {
        await using var connected = new Connected();
        var started = new TaskCompletionSource();
        var cancelled = new TaskCompletionSource();
        connected.Server.OnSignatureHelp(
            async (_, cancellationToken) =>
            {
                // The callback is registered before started is set, so it exists before the client
                // can cancel.
                cancellationToken.Register(cancelled.SetResult);
                started.SetResult();
                // Waits forever, so only the token can end the handler.
                await Task.Delay(Timeout.Infinite, cancellationToken);
                return null;
            }, null
        );
        await connected.Start();
        using var cancellation = new CancellationTokenSource();

        var request = connected.Client.RequestSignatureHelp(Help, cancellation.Token);
        await started.Task.WaitAsync(Connected.Timeout);
        // Cancelling the client's token must reach the server's handler, not merely abandon the
        // call.
        cancellation.Cancel();

        // ThrowsAny also accepts TaskCanceledException and other subclasses.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => request);
        await cancelled.Task.WaitAsync(Connected.Timeout);
    }

    [Fact]
    public async Task When_the_input_ends_the_server_stops_and_a_pending_request_fails()
    {
        // Not under await using, because disposal is the step under test.
        var connected = new Connected();
        var started = new TaskCompletionSource();
        connected.Server.OnSignatureHelp(
            async (_, cancellationToken) =>
            {
                started.SetResult();
                await Task.Delay(Timeout.Infinite, cancellationToken);
                return null;
            }, null
        );
        await connected.Start();

        var request = connected.Client.RequestSignatureHelp(Help);
        await started.Task.WaitAsync(Connected.Timeout);
        // Completing both writers ends both inputs while the request is still pending.
        await connected.DisposeAsync();

        // The client reports the ended input to the pending call as EndOfStreamException.
        await Assert.ThrowsAsync<EndOfStreamException>(() => request);
        // Serving completing shows that Start returned once the input ended, with no exit sent.
        await connected.Serving.WaitAsync(Connected.Timeout);
    }

    [Fact]
    public async Task Notifications_are_handled_in_order_and_before_the_requests_after_them()
    {
        await using var connected = new Connected();
        var handled = new List<string>();
        connected.Server.OnDidOpenTextDocument(
            async _ =>
            {
                // The delay would let change overtake open if notifications ran concurrently; the
                // assert requires that they do not.
                await Task.Delay(100);
                handled.Add("open");
            }, null!
        );
        connected.Server.OnDidChangeTextDocument(_ => handled.Add("change"), null);
        connected.Server.OnSignatureHelp(
            _ => Task.FromResult<SignatureHelp?>(new SignatureHelp { Signatures = new(handled.Select(label => new SignatureInformation { Label = label })) }), null
        );
        await connected.Start();

        connected.Client.DidOpenTextDocument(new DidOpenTextDocumentParams { TextDocument = new TextDocumentItem { Uri = "file:///a.txt", Text = "" } });
        connected.Client.DidChangeTextDocument(new DidChangeTextDocumentParams { TextDocument = new VersionedTextDocumentIdentifier { Uri = "file:///a.txt" } });
        // The answer is built from handled, so its labels show which notifications had finished.
        var help = await connected.Client.RequestSignatureHelp(Help);

        // Both notifications must be done, in send order, before the request is handled.
        Assert.Equal(["open", "change"], help!.Signatures.Select(signature => signature.Label));
    }
}
