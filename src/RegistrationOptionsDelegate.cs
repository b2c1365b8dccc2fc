using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;

namespace OmniSharp.Extensions.LanguageServer.Protocol;

/// <summary>
/// Computes a handler's registration options from the client's capability for it.
/// </summary>
public delegate TOptions RegistrationOptionsDelegate<TOptions, TCapability>(TCapability capability, ClientCapabilities clientCapabilities);
