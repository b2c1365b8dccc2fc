/*
 * Parameters of the signature help request, naming the document and the position; the handler may
 * answer null.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method(TextDocumentNames.SignatureHelp)]
public record SignatureHelpParams : IRequest<SignatureHelp?>
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;

    public Position Position { get; init; } = null!;
}
