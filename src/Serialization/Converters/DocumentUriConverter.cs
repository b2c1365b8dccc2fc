/*
 * Writes a DocumentUri as its string form and reads one back from a JSON string.
 */
using System;
using Newtonsoft.Json;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

public class DocumentUriConverter : JsonConverter<DocumentUri>
{
    /// <summary>
    /// A null URI is written as JSON null.
    /// </summary>
    public override void WriteJson(JsonWriter writer, DocumentUri? value, JsonSerializer serializer) => writer.WriteValue(value?.ToString());

    /// <summary>
    /// Any token that is not a string, JSON null included, is read as null rather than throwing.
    /// </summary>
    public override DocumentUri? ReadJson(JsonReader reader, Type objectType, DocumentUri? existingValue, bool hasExistingValue, JsonSerializer serializer) =>
        reader.Value is string value ? new DocumentUri(value) : null;
}
