/*
 * Implementation request at a document position; the answer is a LocationOrLocationLinks that may
 * be null, and partial results come as batches of LocationOrLocationLink.
 */
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("textDocument/implementation")]
public record ImplementationParams : IPartialItemsRequest<LocationOrLocationLinks?, LocationOrLocationLink>
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;

    public Position Position { get; init; } = null!;

    public ProgressToken? PartialResultToken { get; set; }
}
