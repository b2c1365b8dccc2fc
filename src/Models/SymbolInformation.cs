/*
 * A symbol's name, its kind, and the location where it is found.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record SymbolInformation
{
    public string Name { get; init; } = null!;

    public SymbolKind Kind { get; init; }

    public Location Location { get; init; } = null!;
}
