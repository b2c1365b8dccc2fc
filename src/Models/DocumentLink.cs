/*
 * A document link that is also the documentLink/resolve request; Target is nullable, and Data is
 * raw JSON carried through resolve.
 */
using MediatR;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("documentLink/resolve")]
public record DocumentLink : IRequest<DocumentLink>
{
    public Range Range { get; init; } = null!;

    public DocumentUri? Target { get; init; }

    public JToken? Data { get; init; }
}
