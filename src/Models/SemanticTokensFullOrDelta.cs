/*
 * Holds either full semantic tokens or a delta, whichever the constructor or implicit conversion
 * was given. JSON goes through the converter named in its attribute, which reads and writes the
 * bare inner object. From rebuilds a whole result from one partial result.
 */
using Newtonsoft.Json;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[JsonConverter(typeof(SemanticTokensFullOrDeltaConverter))]
public record SemanticTokensFullOrDelta
{
    public SemanticTokensFullOrDelta(SemanticTokens value) => Full = value;

    public SemanticTokensFullOrDelta(SemanticTokensDelta value) => Delta = value;

    public SemanticTokens? Full { get; }

    public bool IsFull => Full is not null;

    public SemanticTokensDelta? Delta { get; }

    public bool IsDelta => Delta is not null;

    public static implicit operator SemanticTokensFullOrDelta(SemanticTokens value) => new(value);

    public static implicit operator SemanticTokensFullOrDelta(SemanticTokensDelta value) => new(value);

    /// <summary>
    /// A partial result holding a delta becomes a delta that shares its Edits container. Anything
    /// else is taken as full, and the new tokens share its Data array.
    /// </summary>
    public static SemanticTokensFullOrDelta From(SemanticTokensFullOrDeltaPartialResult partial) =>
        partial.IsDelta ? new SemanticTokensDelta { Edits = partial.Delta!.Edits } : new SemanticTokens(partial.Full!);
}
