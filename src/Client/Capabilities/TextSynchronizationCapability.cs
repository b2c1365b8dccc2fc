/*
 * Synchronization capability: the dynamic-registration flag plus the DidSave flag.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;

public record TextSynchronizationCapability : DynamicCapability
{
    public bool DidSave { get; init; }
}
