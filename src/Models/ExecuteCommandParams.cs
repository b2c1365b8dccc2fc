/*
 * Runs a command by name with optional JSON array arguments; the answer is Unit, which carries no
 * value.
 */
using MediatR;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("workspace/executeCommand")]
public record ExecuteCommandParams : IRequest<Unit>
{
    public string Command { get; init; } = null!;

    public JArray? Arguments { get; init; }
}
