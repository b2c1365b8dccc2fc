using MediatR;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// An executeCommand request whose answer is a <typeparamref name="T"/>.
/// </summary>
[Method("workspace/executeCommand")]
public record ExecuteCommandParams<T> : IRequest<T>
{
    public string Command { get; init; } = null!;

    public JArray? Arguments { get; init; }
}
