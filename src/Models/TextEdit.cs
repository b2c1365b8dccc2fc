/*
 * Replaces the text in Range with NewText.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record TextEdit
{
    public Range Range { get; init; } = null!;

    public string NewText { get; init; } = null!;
}
