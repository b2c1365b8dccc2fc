/*
 * The signatures offered at a position, empty by default.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record SignatureHelp
{
    public Container<SignatureInformation> Signatures { get; init; } = new();
}
