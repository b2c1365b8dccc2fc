/*
 * Document color request; its answer is a container of ColorInformation, and partial results come
 * as batches of ColorInformation.
 */
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method(TextDocumentNames.DocumentColor)]
public record DocumentColorParams : IPartialItemsRequest<Container<ColorInformation>, ColorInformation>
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;

    public ProgressToken? PartialResultToken { get; set; }
}
