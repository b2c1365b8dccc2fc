/*
 * Parameters of the semantic tokens delta request: the document, the result id of the tokens to
 * diff against, and a partial result token. The answer may be full tokens, a delta, or null.
 */
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("textDocument/semanticTokens/full/delta")]
public record SemanticTokensDeltaParams : IPartialItemRequest<SemanticTokensFullOrDelta?, SemanticTokensFullOrDeltaPartialResult>
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;

    public string PreviousResultId { get; init; } = null!;

    /// <summary>
    /// This property is settable, unlike the others, because ProgressManager.Monitor writes a fresh
    /// token into it before sending.
    /// </summary>
    public ProgressToken? PartialResultToken { get; set; }
}
