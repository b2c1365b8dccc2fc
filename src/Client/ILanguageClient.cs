/*
 * Joins the text document, workspace and notebook client views into one interface.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Client;

public interface ILanguageClient : ITextDocumentLanguageClient, IWorkspaceLanguageClient, INotebookDocumentLanguageClient
{
}
