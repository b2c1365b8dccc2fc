/*
 * Client view for notebook features; it adds nothing to the shared protocol proxy.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Client;

public interface INotebookDocumentLanguageClient : ILanguageProtocolProxy
{
}
