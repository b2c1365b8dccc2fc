/*
 * One way to present a color, carried as a text label.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record ColorPresentation
{
    public string Label { get; init; } = null!;
}
