/*
 * A position in a document, given as line and character integers.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record Position
{
    public int Line { get; init; }

    public int Character { get; init; }
}
