/*
 * The rename of one file, as old and new uri strings.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record FileRename
{
    public string OldUri { get; init; } = null!;

    public string NewUri { get; init; } = null!;
}
