/*
 * Document symbol request whose answer is a SymbolInformationOrDocumentSymbolContainer; when a
 * token is set, partial results stream as batches of SymbolInformationOrDocumentSymbol.
 */
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("textDocument/documentSymbol")]
public record DocumentSymbolParams : IPartialItemsRequest<SymbolInformationOrDocumentSymbolContainer, SymbolInformationOrDocumentSymbol>
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;

    public ProgressToken? PartialResultToken { get; set; }
}
