/*
 * Client view for workspace features, with nothing beyond the protocol proxy.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Client;

public interface IWorkspaceLanguageClient : ILanguageProtocolProxy
{
}
