/*
 * A completion list with an incompleteness flag and its items; Items defaults to empty, and From
 * wraps any sequence of items.
 */
using System.Collections.Generic;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record CompletionList
{
    public bool IsIncomplete { get; init; }

    public Container<CompletionItem> Items { get; init; } = new();

    public static CompletionList From(IEnumerable<CompletionItem> items) => new() { Items = new Container<CompletionItem>(items) };
}
