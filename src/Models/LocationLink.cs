/*
 * A link to a target document, with a target range and a target selection range.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record LocationLink
{
    public DocumentUri TargetUri { get; init; } = null!;

    public Range TargetRange { get; init; } = null!;

    public Range TargetSelectionRange { get; init; } = null!;
}
