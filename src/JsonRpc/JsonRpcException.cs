using System;

namespace OmniSharp.Extensions.JsonRpc;

/// <summary>
/// A JSON-RPC error: thrown to answer a request with it, and thrown to the sender of a request
/// that was answered with one.
/// </summary>
public class JsonRpcException : Exception
{
    public const int MethodNotFound = -32601;
    public const int InternalError = -32603;

    public JsonRpcException(int code, string message) : base(message) => Code = code;

    public int Code { get; }
}
