using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

/// <summary>
/// Writes a union as the one value it holds, and reads it back by the shape of the JSON.
/// </summary>
public abstract class UnionConverter<T> : JsonConverter<T> where T : class
{
    protected abstract object? Held(T value);

    protected abstract T Read(JToken token, JsonSerializer serializer);

    public override void WriteJson(JsonWriter writer, T? value, JsonSerializer serializer) =>
        serializer.Serialize(writer, value is null ? null : Held(value));

    public override T? ReadJson(JsonReader reader, Type objectType, T? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        var token = JToken.Load(reader);
        return token.Type == JTokenType.Null ? null : Read(token, serializer);
    }
}
