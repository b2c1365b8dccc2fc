/*
 * Workspace group of client capabilities, each entry null unless set. The first four entries
 * derive from DynamicCapability and carry dynamic registration. The last five derive from
 * RefreshCapability and carry only refresh support.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;

public record WorkspaceClientCapabilities
{
    public DidChangeConfigurationCapability? DidChangeConfiguration { get; init; }

    public DidChangeWatchedFilesCapability? DidChangeWatchedFiles { get; init; }

    public ExecuteCommandCapability? ExecuteCommand { get; init; }

    public FileOperationsWorkspaceClientCapabilities? FileOperations { get; init; }

    public SemanticTokensWorkspaceCapability? SemanticTokens { get; init; }

    public InlayHintWorkspaceClientCapabilities? InlayHint { get; init; }

    public InlineValueWorkspaceClientCapabilities? InlineValue { get; init; }

    public CodeLensWorkspaceClientCapabilities? CodeLens { get; init; }

    public DiagnosticWorkspaceClientCapabilities? Diagnostics { get; init; }
}
