using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Client;

/// <summary>
/// A language client over an input and an output stream, with the capabilities it tells the
/// server. Register the handlers of what the server sends, then start it.
/// </summary>
public class LanguageClient : LanguageProtocolEndpoint, ILanguageClientRegistry, ILanguageClient
{
    private readonly ClientCapabilities _clientCapabilities;

    public LanguageClient(Stream input, Stream output, ClientCapabilities clientCapabilities) : base(input, output) =>
        _clientCapabilities = clientCapabilities;

    public ILanguageClientRegistry AddHandler(string method, IJsonRpcHandler handler)
    {
        Register(method, handler);
        return this;
    }

    /// <summary>
    /// Starts reading, sends initialize with the client's capabilities and, once it is answered,
    /// initialized.
    /// </summary>
    public async Task Start(CancellationToken cancellationToken = default)
    {
        SetCapabilities(_clientCapabilities);
        _ = Run();
        await SendRequest(new InitializeParams { ProcessId = Environment.ProcessId, Capabilities = _clientCapabilities }, cancellationToken)
           .ConfigureAwait(false);
        SendNotification(new InitializedParams());
    }
}
