/*
 * Supplies UnionConverter's hooks for a streamed semantic tokens batch, writing the full data
 * batch or the edits batch that is set.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

public class SemanticTokensFullOrDeltaPartialResultConverter : UnionConverter<SemanticTokensFullOrDeltaPartialResult>
{
    protected override object? Held(SemanticTokensFullOrDeltaPartialResult value) => value.IsFull ? value.Full : value.Delta;

    /// <summary>
    /// The presence of an edits field, even as JSON null, picks a delta batch. A token with no such
    /// field, for example one with only data, is read as a full batch.
    /// </summary>
    protected override SemanticTokensFullOrDeltaPartialResult Read(JToken token, JsonSerializer serializer) =>
        token["edits"] is null
            ? new SemanticTokensFullOrDeltaPartialResult(token.ToObject<SemanticTokensPartialResult>(serializer)!)
            : new SemanticTokensFullOrDeltaPartialResult(token.ToObject<SemanticTokensDeltaPartialResult>(serializer)!);
}
