/*
 * A glob pattern paired with the folder or URI it is relative to.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record RelativePattern
{
    public WorkspaceFolderOrUri BaseUri { get; init; } = null!;

    public string Pattern { get; init; } = null!;
}
