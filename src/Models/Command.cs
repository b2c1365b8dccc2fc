using Newtonsoft.Json;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record Command
{
    public string Title { get; init; } = null!;

    /// <summary>
    /// The command's identifier, "command" on the wire; a member can't share its type's name.
    /// </summary>
    [JsonProperty("command")]
    public string Name { get; init; } = null!;
}
