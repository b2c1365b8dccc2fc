using System;
using System.Reflection;

namespace OmniSharp.Extensions.JsonRpc;

/// <summary>
/// Names the JSON-RPC method that a params type travels under, so that sending a params object
/// needs no method string, and a handler that serves several methods is found by its params type.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class MethodAttribute : Attribute
{
    public MethodAttribute(string method) => Method = method;

    public string Method { get; }

    public static string? From(Type type) => type.GetCustomAttribute<MethodAttribute>()?.Method;
}
