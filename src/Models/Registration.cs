/*
 * One capability registration: an id, a method name and an optional options object.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record Registration
{
    public string Id { get; init; } = null!;

    public string Method { get; init; } = null!;

    public object? RegisterOptions { get; init; }
}
