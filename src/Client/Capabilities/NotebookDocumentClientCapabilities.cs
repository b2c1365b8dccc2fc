/*
 * Notebook group of client capabilities; Synchronization stays null unless set.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;

public record NotebookDocumentClientCapabilities
{
    public NotebookDocumentSyncClientCapabilities? Synchronization { get; init; }
}
