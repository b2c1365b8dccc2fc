/*
 * A named symbol with a kind, its range and a separate selection range.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record DocumentSymbol
{
    public string Name { get; init; } = null!;

    public SymbolKind Kind { get; init; }

    public Range Range { get; init; } = null!;

    public Range SelectionRange { get; init; } = null!;
}
