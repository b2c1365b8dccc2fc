using System;

namespace OmniSharp.Extensions.JsonRpc;

/// <summary>
/// Builds a handler from the services of the server it is registered on.
/// </summary>
public delegate IJsonRpcHandler JsonRpcHandlerFactory(IServiceProvider serviceProvider);
