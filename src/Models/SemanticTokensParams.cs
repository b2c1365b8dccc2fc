/*
 * Parameters of the full semantic tokens request: the document, and a partial result token that
 * progress monitoring can overwrite.
 */
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method(TextDocumentNames.SemanticTokensFull)]
public record SemanticTokensParams : IPartialItemRequest<SemanticTokens?, SemanticTokensPartialResult>
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;

    public ProgressToken? PartialResultToken { get; set; }
}
