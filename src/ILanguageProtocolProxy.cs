/*
 * Response router that also exposes the progress manager, which the request helpers use to follow
 * partial results.
 */
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Progress;

namespace OmniSharp.Extensions.LanguageServer.Protocol;

public interface ILanguageProtocolProxy : IResponseRouter
{
    IProgressManager ProgressManager { get; }
}
