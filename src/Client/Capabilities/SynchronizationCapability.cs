namespace OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;

/// <summary>
/// textDocument.synchronization as the open and close handlers name it. It is the one capability
/// that the change, save and will-save handlers know as <see cref="TextSynchronizationCapability"/>,
/// so all of them receive the same object.
/// </summary>
public record SynchronizationCapability : TextSynchronizationCapability;
