/*
 * Holds either a batch of full token data or a batch of delta edits, chosen by constructor or
 * implicit conversion, and written as the bare inner object by its converter. From maps a whole
 * response back to this partial shape, so a response that arrives whole can be handled like
 * streamed batches.
 */
using Newtonsoft.Json;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[JsonConverter(typeof(SemanticTokensFullOrDeltaPartialResultConverter))]
public record SemanticTokensFullOrDeltaPartialResult
{
    public SemanticTokensFullOrDeltaPartialResult(SemanticTokensPartialResult value) => Full = value;

    public SemanticTokensFullOrDeltaPartialResult(SemanticTokensDeltaPartialResult value) => Delta = value;

    public SemanticTokensPartialResult? Full { get; }

    public bool IsFull => Full is not null;

    public SemanticTokensDeltaPartialResult? Delta { get; }

    public bool IsDelta => Delta is not null;

    public static implicit operator SemanticTokensFullOrDeltaPartialResult(SemanticTokensPartialResult value) => new(value);

    public static implicit operator SemanticTokensFullOrDeltaPartialResult(SemanticTokensDeltaPartialResult value) => new(value);

    /// <summary>
    /// A delta response gives a partial result that shares its Edits container. Anything else is
    /// treated as full, and the new result shares its Data array.
    /// </summary>
    public static SemanticTokensFullOrDeltaPartialResult From(SemanticTokensFullOrDelta value) =>
        value.IsDelta ? new SemanticTokensDeltaPartialResult { Edits = value.Delta!.Edits } : new SemanticTokensPartialResult(value.Full!);
}
