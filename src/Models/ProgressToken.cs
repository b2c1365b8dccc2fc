using Newtonsoft.Json;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// An integer or a string that ties $/progress notifications to the request that carried it.
/// </summary>
[JsonConverter(typeof(ProgressTokenConverter))]
public record ProgressToken
{
    public ProgressToken(long value) => Long = value;

    public ProgressToken(string value) => String = value;

    public long? Long { get; }

    public string? String { get; }
}
