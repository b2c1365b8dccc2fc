namespace OmniSharp.Extensions.JsonRpc;

/// <summary>
/// Anything that can be registered under a method: a notification or request handler.
/// </summary>
public interface IJsonRpcHandler
{
}
