/*
 * File operation filter that holds a single pattern.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record FileOperationFilter
{
    public FileOperationPattern Pattern { get; init; } = null!;
}
