/*
 * Registers handlers under a method name, either as an instance or through a factory. Each call
 * returns the registry so calls can be chained.
 */
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Server;

public interface ILanguageServerRegistry
{
    ILanguageServerRegistry AddHandler(string method, IJsonRpcHandler handler, JsonRpcHandlerOptions? options = null);

    ILanguageServerRegistry AddHandler(string method, JsonRpcHandlerFactory handlerFactory, JsonRpcHandlerOptions? options = null);
}
