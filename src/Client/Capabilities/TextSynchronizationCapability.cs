namespace OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;

public record TextSynchronizationCapability : DynamicCapability
{
    public bool WillSave { get; init; }

    public bool WillSaveWaitUntil { get; init; }

    public bool DidSave { get; init; }
}
