namespace OmniSharp.Extensions.JsonRpc;

/// <summary>
/// The options a registration may carry beside its handler; none are read yet.
/// </summary>
public class JsonRpcHandlerOptions
{
}
