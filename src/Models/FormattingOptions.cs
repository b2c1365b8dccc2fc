/*
 * Formatting options: the tab size and whether to insert spaces.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record FormattingOptions
{
    public int TabSize { get; init; }

    public bool InsertSpaces { get; init; }
}
