/*
 * A range between a start position and an end position.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record Range
{
    public Position Start { get; init; } = null!;

    public Position End { get; init; } = null!;
}
