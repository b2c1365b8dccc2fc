/*
 * Parameters of the supertypes request for one item. Partial results arrive as batches of items,
 * and the whole answer may be null.
 */
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("typeHierarchy/supertypes")]
public record TypeHierarchySupertypesParams : IPartialItemsRequest<Container<TypeHierarchyItem>?, TypeHierarchyItem>
{
    public TypeHierarchyItem Item { get; init; } = null!;

    public ProgressToken? PartialResultToken { get; set; }
}
