/*
 * Reads and writes a progress token as either a JSON integer or a JSON string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

public class ProgressTokenConverter : UnionConverter<ProgressToken>
{
    /// <summary>
    /// Writes the number when Long is set, otherwise the string, so a token goes back out as the
    /// JSON type it came in as.
    /// </summary>
    protected override object? Held(ProgressToken value) => value.Long ?? (object?) value.String;

    /// <summary>
    /// For example, 42 reads as a long-valued token, while "abc" or any other non-integer is cast
    /// to string.
    /// </summary>
    protected override ProgressToken Read(JToken token, JsonSerializer serializer) =>
        token.Type == JTokenType.Integer ? new ProgressToken((long) token) : new ProgressToken((string) token!);
}
