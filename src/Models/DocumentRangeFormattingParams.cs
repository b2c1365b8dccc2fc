/*
 * Range formatting request for a range of a document under the given formatting options; it is
 * answered with a TextEditContainer.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("textDocument/rangeFormatting")]
public record DocumentRangeFormattingParams : IRequest<TextEditContainer>
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;

    public Range Range { get; init; } = null!;

    public FormattingOptions Options { get; init; } = null!;
}
