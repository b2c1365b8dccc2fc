/*
 * Handler that answers CompletionParams with a CompletionList; it has no id of its own.
 */
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Document;

public interface ICompletionHandler : IJsonRpcRequestHandler<CompletionParams, CompletionList>
{
}
