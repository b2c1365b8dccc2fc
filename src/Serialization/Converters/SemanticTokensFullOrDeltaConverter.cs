using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

/// <summary>
/// Supplies UnionConverter's hooks for a semantic tokens answer, writing the full tokens or the
/// delta that is set.
/// </summary>
public class SemanticTokensFullOrDeltaConverter : UnionConverter<SemanticTokensFullOrDelta>
{
    protected override object? Held(SemanticTokensFullOrDelta value) => value.IsFull ? value.Full : value.Delta;

    /// <summary>
    /// Only a delta has an edits field, so its presence, even as JSON null, picks
    /// SemanticTokensDelta; otherwise the token is read as full tokens.
    /// </summary>
    protected override SemanticTokensFullOrDelta Read(JToken token, JsonSerializer serializer) =>
        token["edits"] is null
            ? new SemanticTokensFullOrDelta(token.ToObject<SemanticTokens>(serializer)!)
            : new SemanticTokensFullOrDelta(token.ToObject<SemanticTokensDelta>(serializer)!);
}
