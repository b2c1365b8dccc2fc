/*
 * A file system watcher, described only by a glob pattern string.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record FileSystemWatcher
{
    public string GlobPattern { get; init; } = null!;
}
