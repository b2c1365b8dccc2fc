namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record ColorPresentation
{
    public string Label { get; init; } = null!;

    public TextEdit? TextEdit { get; init; }
}
