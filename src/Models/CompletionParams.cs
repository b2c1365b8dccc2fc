/*
 * Params of textDocument/completion at a document position; the answer is a CompletionList, and
 * partial results stream as batches of CompletionItem.
 */
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("textDocument/completion")]
public record CompletionParams : IPartialItemsRequest<CompletionList, CompletionItem>
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;

    public Position Position { get; init; } = null!;

    public ProgressToken? PartialResultToken { get; set; }
}
