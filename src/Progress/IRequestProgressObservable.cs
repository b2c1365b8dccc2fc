using System;
using System.Runtime.CompilerServices;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Progress;

/// <summary>
/// The partial values of a request as they arrive, which can also be awaited for its response.
/// </summary>
public interface IRequestProgressObservable<out TItem, TResponse> : IObservable<TItem>
{
    TaskAwaiter<TResponse> GetAwaiter();
}
