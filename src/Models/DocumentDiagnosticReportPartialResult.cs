/*
 * One streamed part of a document diagnostic report, mapping each related document uri to its
 * report; the map starts empty.
 */
using System.Collections.Generic;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record DocumentDiagnosticReportPartialResult
{
    public IDictionary<DocumentUri, RelatedDocumentDiagnosticReport> RelatedDocuments { get; init; } = new Dictionary<DocumentUri, RelatedDocumentDiagnosticReport>();
}
