using Newtonsoft.Json;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// A report on one document of a workspace diagnostic: kind "full" with its items, or "unchanged"
/// with the result id it keeps.
/// </summary>
public record WorkspaceDocumentDiagnosticReport
{
    public string Kind { get; init; } = null!;

    public string? ResultId { get; init; }

    public Container<Diagnostic>? Items { get; init; }

    public DocumentUri Uri { get; init; } = null!;

    [JsonProperty(NullValueHandling = NullValueHandling.Include)]
    public int? Version { get; init; }
}
