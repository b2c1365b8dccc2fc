/*
 * The base registration options, carrying an optional document selector.
 */
using Newtonsoft.Json;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record TextDocumentRegistrationOptions
{
    /// <summary>
    /// A null selector is still written to JSON as null rather than left out.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Include)]
    public Container<DocumentFilter>? DocumentSelector { get; init; }
}
