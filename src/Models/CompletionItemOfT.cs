using OmniSharp.Extensions.LanguageServer.Protocol.Serialization;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// A completion item whose data is a <typeparamref name="T"/>; it travels as a
/// <see cref="CompletionItem"/>.
/// </summary>
public record CompletionItem<T>
{
    public string Label { get; init; } = null!;

    public string? Detail { get; init; }

    public T? Data { get; init; }

    public static implicit operator CompletionItem(CompletionItem<T> item) => CompletionItem.From(item);

    public static explicit operator CompletionItem<T>(CompletionItem item) => new()
    {
        Label = item.Label,
        Detail = item.Detail,
        Data = item.Data is null ? default : item.Data.ToObject<T>(Serializer.Instance)
    };
}
