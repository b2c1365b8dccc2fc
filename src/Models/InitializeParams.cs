/*
 * Params of the initialize request, answered with an InitializeResult; Capabilities starts as a
 * new ClientCapabilities.
 */
using MediatR;
using Newtonsoft.Json;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("initialize")]
public record InitializeParams : IRequest<InitializeResult>
{
    /// <summary>
    /// NullValueHandling.Include writes ProcessId and RootUri as explicit JSON null when they are
    /// unset, instead of leaving the property out.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Include)]
    public int? ProcessId { get; init; }

    [JsonProperty(NullValueHandling = NullValueHandling.Include)]
    public DocumentUri? RootUri { get; init; }

    public ClientCapabilities Capabilities { get; init; } = new();
}
