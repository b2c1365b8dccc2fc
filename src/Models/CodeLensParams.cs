/*
 * Params of textDocument/codeLens; the answer is a CodeLensContainer, and partial results stream
 * as batches of CodeLens.
 */
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("textDocument/codeLens")]
public record CodeLensParams : IPartialItemsRequest<CodeLensContainer, CodeLens>
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;

    public ProgressToken? PartialResultToken { get; set; }
}
