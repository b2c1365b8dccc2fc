/*
 * One signature, given only by its label text.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record SignatureInformation
{
    public string Label { get; init; } = null!;
}
