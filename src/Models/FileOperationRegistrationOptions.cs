/*
 * Filters for file operations; the create and rename options inherit them.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record FileOperationRegistrationOptions
{
    public Container<FileOperationFilter> Filters { get; init; } = new();
}
