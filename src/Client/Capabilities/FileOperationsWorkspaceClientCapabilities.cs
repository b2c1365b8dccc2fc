/*
 * File-operations capability with dynamic registration as its one setting.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;

public record FileOperationsWorkspaceClientCapabilities : DynamicCapability;
