/*
 * An untyped completion item that is itself the completionItem/resolve request. From turns a
 * CompletionItem<T> into one by serializing its typed data with the shared Serializer.
 */
using MediatR;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("completionItem/resolve")]
public record CompletionItem : IRequest<CompletionItem>
{
    public string Label { get; init; } = null!;

    public string? Detail { get; init; }

    /// <summary>
    /// Kept by the client and sent back on resolve.
    /// </summary>
    public JToken? Data { get; init; }

    /// <summary>
    /// Null data stays null, so a typed item with no data becomes an untyped item with no data;
    /// Label and Detail are carried over as they are.
    /// </summary>
    public static CompletionItem From<T>(CompletionItem<T> item) => new()
    {
        Label = item.Label,
        Detail = item.Detail,
        Data = item.Data is null ? null : JToken.FromObject(item.Data, Serializer.Instance)
    };
}
