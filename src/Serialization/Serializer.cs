using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Serialization;

/// <summary>
/// The JSON of the wire: camelCase names, nulls left out. The union and uri types carry their own
/// converters.
/// </summary>
public static class Serializer
{
    public static JsonSerializerSettings Settings { get; } = new()
    {
        ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() },
        NullValueHandling = NullValueHandling.Ignore
    };

    public static JsonSerializer Instance { get; } = JsonSerializer.Create(Settings);
}
