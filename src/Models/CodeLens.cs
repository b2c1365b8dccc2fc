/*
 * An untyped code lens that is also the codeLens/resolve request. From turns a CodeLens<T> into
 * one by serializing its typed data to JSON.
 */
using MediatR;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("codeLens/resolve")]
public record CodeLens : IRequest<CodeLens>
{
    public Range Range { get; init; } = null!;

    public Command? Command { get; init; }

    /// <summary>
    /// Kept by the client and sent back on resolve.
    /// </summary>
    public JToken? Data { get; init; }

    /// <summary>
    /// Null data stays null. Any other value goes through the shared Serializer, which
    /// CodeLens&lt;T&gt; also uses to read it back.
    /// </summary>
    public static CodeLens From<T>(CodeLens<T> lens) => new()
    {
        Range = lens.Range,
        Command = lens.Command,
        Data = lens.Data is null ? null : JToken.FromObject(lens.Data, Serializer.Instance)
    };
}
