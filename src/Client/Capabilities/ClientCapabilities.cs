/*
 * This is the root of the capabilities a client reports, grouped into text document, workspace and
 * notebook parts, each null unless set.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;

public record ClientCapabilities
{
    public TextDocumentClientCapabilities? TextDocument { get; init; }

    public WorkspaceClientCapabilities? Workspace { get; init; }

    public NotebookDocumentClientCapabilities? NotebookDocument { get; init; }
}
