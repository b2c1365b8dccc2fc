/*
 * Builds a server and a client whose streams cross: the server reads _toServer and writes
 * _toClient, and the client does the reverse. Start launches the server without awaiting it and
 * keeps its task in Serving. It then waits at most Timeout for the client to start. Disposing
 * completes both writers, which ends each side's input.
 */
using System.IO.Pipelines;
using OmniSharp.Extensions.LanguageServer.Protocol.Client;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;

namespace LanguageProtocol.Tests;

/// <summary>
/// A language server and a language client joined by two in-memory pipes, as a user joins them.
/// </summary>
public sealed class Connected : IAsyncDisposable
{
    private readonly Pipe _toServer = new();
    private readonly Pipe _toClient = new();

    public Connected(ClientCapabilities? capabilities = null)
    {
        Server = new LanguageServer(_toServer.Reader.AsStream(), _toClient.Writer.AsStream());
        Client = new LanguageClient(_toClient.Reader.AsStream(), _toServer.Writer.AsStream(), capabilities ?? new ClientCapabilities());
    }

    public LanguageServer Server { get; }

    public LanguageClient Client { get; }

    public Task Serving { get; private set; } = Task.CompletedTask;

    public async Task Start()
    {
        // Kept rather than awaited, since the server serves until its input ends or exit arrives.
        Serving = Server.Start();
        await Client.Start().WaitAsync(Timeout);
    }

    public static TimeSpan Timeout { get; } = TimeSpan.FromSeconds(10);

    public async ValueTask DisposeAsync()
    {
        // Completing the writers ends the readers' streams, which the input-ends test relies on.
        await _toServer.Writer.CompleteAsync();
        await _toClient.Writer.CompleteAsync();
    }
}
