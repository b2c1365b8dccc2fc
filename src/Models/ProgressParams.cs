/*
 * The $/progress notification: a JSON value sent under the token of the request it belongs to.
 */
using MediatR;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("$/progress")]
public record ProgressParams : IRequest
{
    public ProgressToken Token { get; init; } = null!;

    public JToken Value { get; init; } = null!;
}
