/*
 * Text document group of client capabilities, with one nullable entry per feature, each null
 * unless set. Every entry except Synchronization is a DynamicCapability subtype with no members of
 * its own. Synchronization also carries DidSave through TextSynchronizationCapability.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;

public record TextDocumentClientCapabilities
{
    public SynchronizationCapability? Synchronization { get; init; }

    public CompletionCapability? Completion { get; init; }

    public CodeLensCapability? CodeLens { get; init; }

    public CodeActionCapability? CodeAction { get; init; }

    public ColorProviderCapability? ColorProvider { get; init; }

    public DocumentLinkCapability? DocumentLink { get; init; }

    public DocumentOnTypeFormattingCapability? OnTypeFormatting { get; init; }

    public DocumentRangeFormattingCapability? RangeFormatting { get; init; }

    public DocumentSymbolCapability? DocumentSymbol { get; init; }

    public ImplementationCapability? Implementation { get; init; }

    public SemanticTokensCapability? SemanticTokens { get; init; }

    public SignatureHelpCapability? SignatureHelp { get; init; }

    public TypeHierarchyCapability? TypeHierarchy { get; init; }

    /// <summary>
    /// This is the per-document diagnostic capability; the workspace group has its own Diagnostics
    /// entry, which carries refresh support instead.
    /// </summary>
    public DiagnosticClientCapabilities? Diagnostic { get; init; }
}
