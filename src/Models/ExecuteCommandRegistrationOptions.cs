/*
 * Registration options that name the commands served, an empty list by default.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record ExecuteCommandRegistrationOptions
{
    public Container<string> Commands { get; init; } = new();
}
