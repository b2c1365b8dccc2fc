/*
 * A typed completion list that converts implicitly to CompletionList, keeping IsIncomplete and
 * turning each item into an untyped one through CompletionItem.From.
 */
using System.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record CompletionList<T>
{
    public bool IsIncomplete { get; init; }

    public Container<CompletionItem<T>> Items { get; init; } = new();

    public static implicit operator CompletionList(CompletionList<T> list) => new()
    {
        IsIncomplete = list.IsIncomplete,
        Items = new Container<CompletionItem>(list.Items.Select(CompletionItem.From))
    };
}
