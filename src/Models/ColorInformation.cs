/*
 * Pairs a range of a document with the color found there.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record ColorInformation
{
    public Range Range { get; init; } = null!;

    public Color Color { get; init; } = null!;
}
