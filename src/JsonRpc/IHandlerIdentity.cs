namespace OmniSharp.Extensions.JsonRpc;

/// <summary>
/// Marks the data type that a typed handler puts on its items and reads back on resolve.
/// </summary>
public interface IHandlerIdentity
{
}
