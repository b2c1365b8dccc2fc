/*
 * A type in a hierarchy: its name, symbol kind, document URI, full range, and the range to select.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record TypeHierarchyItem
{
    public string Name { get; init; } = null!;

    public SymbolKind Kind { get; init; }

    public DocumentUri Uri { get; init; } = null!;

    public Range Range { get; init; } = null!;

    public Range SelectionRange { get; init; } = null!;
}
