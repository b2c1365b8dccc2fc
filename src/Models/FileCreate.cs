/*
 * A created file, given by its uri as a plain string rather than a DocumentUri.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record FileCreate
{
    public string Uri { get; init; } = null!;
}
