/*
 * Registration options that list the file system watchers, empty by default.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record DidChangeWatchedFilesRegistrationOptions
{
    public Container<FileSystemWatcher> Watchers { get; init; } = new();
}
