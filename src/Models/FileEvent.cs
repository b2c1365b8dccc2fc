/*
 * A file event that pairs a DocumentUri with its change type; the type is 0 if unset.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record FileEvent
{
    public DocumentUri Uri { get; init; } = null!;

    public FileChangeType Type { get; init; }
}
