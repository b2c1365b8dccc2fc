/*
 * Supplies UnionConverter's hooks for related document reports, writing the full or unchanged
 * report that is set.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

public class RelatedDocumentDiagnosticReportConverter : UnionConverter<RelatedDocumentDiagnosticReport>
{
    /// <summary>
    /// Writes Full when IsFull is true; otherwise it writes Unchanged.
    /// </summary>
    protected override object? Held(RelatedDocumentDiagnosticReport value) => value.IsFull ? value.Full : value.Unchanged;

    /// <summary>
    /// Only kind "unchanged" picks the unchanged report. Any other kind, such as "full", and a
    /// missing kind are both read as full.
    /// </summary>
    protected override RelatedDocumentDiagnosticReport Read(JToken token, JsonSerializer serializer) =>
        (string?) token["kind"] != "unchanged"
            ? new RelatedDocumentDiagnosticReport(token.ToObject<RelatedFullDocumentDiagnosticReport>(serializer)!)
            : new RelatedDocumentDiagnosticReport(token.ToObject<RelatedUnchangedDocumentDiagnosticReport>(serializer)!);
}
