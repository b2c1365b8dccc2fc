/*
 * Same shape as FileLocation: a uri and a range within that document.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record Location
{
    public DocumentUri Uri { get; init; } = null!;

    public Range Range { get; init; } = null!;
}
