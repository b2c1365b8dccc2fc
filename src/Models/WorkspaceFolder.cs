/*
 * A workspace folder's URI and its display name.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record WorkspaceFolder
{
    public DocumentUri Uri { get; init; } = null!;

    public string Name { get; init; } = null!;
}
