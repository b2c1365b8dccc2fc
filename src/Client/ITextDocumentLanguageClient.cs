/*
 * Client view for text document features, with nothing beyond the protocol proxy.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Client;

public interface ITextDocumentLanguageClient : ILanguageProtocolProxy
{
}
