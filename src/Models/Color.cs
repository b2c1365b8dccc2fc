/*
 * A color stored as four double components: red, green, blue and alpha.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record Color
{
    public double Red { get; init; }

    public double Green { get; init; }

    public double Blue { get; init; }

    public double Alpha { get; init; }
}
