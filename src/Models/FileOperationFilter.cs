namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record FileOperationFilter
{
    public string? Scheme { get; init; }

    public FileOperationPattern Pattern { get; init; } = null!;
}
