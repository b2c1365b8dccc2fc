/*
 * An unchanged diagnostic report, its Kind fixed at "unchanged", keeping the earlier result id and
 * optional reports for related documents.
 */
using System.Collections.Generic;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record RelatedUnchangedDocumentDiagnosticReport
{
    public string Kind => "unchanged";

    public string ResultId { get; init; } = null!;

    public IDictionary<DocumentUri, RelatedDocumentDiagnosticReport>? RelatedDocuments { get; init; }
}
