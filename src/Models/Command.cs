using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record Command
{
    public string Title { get; init; } = null!;

    /// <summary>
    /// The command's identifier, "command" on the wire; a member can't share its type's name.
    /// </summary>
    [JsonProperty("command")]
    public string Name { get; init; } = null!;

    public JArray? Arguments { get; init; }
}
