/*
 * On-type formatting request with a document, a position, a Ch string and formatting options; it
 * is answered with a TextEditContainer.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("textDocument/onTypeFormatting")]
public record DocumentOnTypeFormattingParams : IRequest<TextEditContainer>
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;

    public Position Position { get; init; } = null!;

    public string Ch { get; init; } = null!;

    public FormattingOptions Options { get; init; } = null!;
}
