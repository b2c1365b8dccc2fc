namespace OmniSharp.Extensions.LanguageServer.Protocol.Server.Capabilities;

/// <summary>
/// What the server offers statically; its handlers reach the client by dynamic registration.
/// </summary>
public record ServerCapabilities;
