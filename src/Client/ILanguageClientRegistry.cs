/*
 * Maps a method name to a handler and returns a registry, so calls can be chained.
 */
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Client;

public interface ILanguageClientRegistry
{
    ILanguageClientRegistry AddHandler(string method, IJsonRpcHandler handler);
}
