/*
 * File operation pattern given as a glob string.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record FileOperationPattern
{
    public string Glob { get; init; } = null!;
}
