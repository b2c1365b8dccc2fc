/*
 * Holds either a full or an unchanged related diagnostic report, chosen by the constructor that is
 * called. Implicit conversions accept either report type, and a custom converter handles the JSON.
 * From wraps a streamed partial result as a full report.
 */
using Newtonsoft.Json;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[JsonConverter(typeof(RelatedDocumentDiagnosticReportConverter))]
public record RelatedDocumentDiagnosticReport
{
    public RelatedDocumentDiagnosticReport(RelatedFullDocumentDiagnosticReport value) => Full = value;

    public RelatedDocumentDiagnosticReport(RelatedUnchangedDocumentDiagnosticReport value) => Unchanged = value;

    /// <summary>
    /// Only the side given to the constructor is set and the other stays null. For example, From
    /// builds a RelatedFullDocumentDiagnosticReport, which converts implicitly through the
    /// full-report constructor, so the result has IsFull true and IsUnchanged false.
    /// </summary>
    public RelatedFullDocumentDiagnosticReport? Full { get; }

    public bool IsFull => Full is not null;

    public RelatedUnchangedDocumentDiagnosticReport? Unchanged { get; }

    public bool IsUnchanged => Unchanged is not null;

    public static implicit operator RelatedDocumentDiagnosticReport(RelatedFullDocumentDiagnosticReport value) => new(value);

    public static implicit operator RelatedDocumentDiagnosticReport(RelatedUnchangedDocumentDiagnosticReport value) => new(value);

    /// <summary>
    /// A streamed part as a report of its own: no items of the document, the related documents
    /// it brought.
    /// </summary>
    public static RelatedDocumentDiagnosticReport From(DocumentDiagnosticReportPartialResult partial) =>
        new RelatedFullDocumentDiagnosticReport { RelatedDocuments = partial.RelatedDocuments };
}
