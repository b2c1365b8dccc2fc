namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// Params that may carry a token under which the server streams partial results as $/progress.
/// </summary>
public interface IPartialResultParams
{
    ProgressToken? PartialResultToken { get; set; }
}
