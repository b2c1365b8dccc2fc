/*
 * The answer to initialize, carrying the server capabilities, a new instance by default.
 */
using OmniSharp.Extensions.LanguageServer.Protocol.Server.Capabilities;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record InitializeResult
{
    public ServerCapabilities Capabilities { get; init; } = new();
}
