using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Progress;

/// <summary>
/// Runs a handler that pushes its values into an observer until it completes. With a partial
/// result token each value goes to the client as $/progress and the answer is empty; without one
/// the values are collected and the answer is built from them.
/// </summary>
internal static class PartialResultStream
{
    public static async Task<TResponse> Handle<TValue, TResponse>(
        IProgressManager progressManager, ProgressToken? token, Action<IObserver<TValue>> handler, Func<IList<TValue>, TResponse> build
    )
    {
        var values = new Subject<TValue>();
        var collected = values.ToList().ToTask();
        if (token is not null) values.Subscribe(progressManager.For<TValue>(token));
        handler(values);
        var all = await collected.ConfigureAwait(false);
        return token is null ? build(all) : default!;
    }
}
