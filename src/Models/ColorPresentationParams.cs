/*
 * Color presentation request for a color at a range of a document; its answer is a container of
 * presentations that may be null.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method(TextDocumentNames.ColorPresentation)]
public record ColorPresentationParams : IRequest<Container<ColorPresentation>?>
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;

    public Color Color { get; init; } = null!;

    public Range Range { get; init; } = null!;
}
