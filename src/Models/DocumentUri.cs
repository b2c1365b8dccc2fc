using Newtonsoft.Json;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// A document's uri, kept as the string the client sent and sent back as that string.
/// </summary>
[JsonConverter(typeof(DocumentUriConverter))]
public record DocumentUri(string Value)
{
    public static implicit operator DocumentUri(string value) => new(value);

    public override string ToString() => Value;
}
