/*
 * A range inside a document, with the document named by its uri.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record FileLocation
{
    public DocumentUri Uri { get; init; } = null!;

    public Range Range { get; init; } = null!;
}
