using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;

namespace OmniSharp.Extensions.LanguageServer.Protocol;

/// <summary>
/// A handler whose registration options are sent to the client after initialized.
/// </summary>
public interface IRegistration<out TOptions, in TCapability>
{
    TOptions GetRegistrationOptions(TCapability capability, ClientCapabilities clientCapabilities);
}
