/*
 * A notebook change event that carries only optional metadata as a JSON object.
 */
using Newtonsoft.Json.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record NotebookDocumentChangeEvent
{
    public JObject? Metadata { get; init; }
}
