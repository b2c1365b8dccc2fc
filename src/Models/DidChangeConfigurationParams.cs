/*
 * Notification of changed settings, carried as raw JSON that may be null.
 */
using MediatR;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("workspace/didChangeConfiguration")]
public record DidChangeConfigurationParams : IRequest
{
    public JToken? Settings { get; init; }
}
