/*
 * A diagnostic message tied to a range of a document.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record Diagnostic
{
    public Range Range { get; init; } = null!;

    public string Message { get; init; } = null!;
}
