/*
 * A full diagnostic report, its Kind fixed at "full", with its diagnostics and optional reports
 * keyed by related document URI.
 */
using System.Collections.Generic;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record RelatedFullDocumentDiagnosticReport
{
    public string Kind => "full";

    public Container<Diagnostic> Items { get; init; } = new();

    public IDictionary<DocumentUri, RelatedDocumentDiagnosticReport>? RelatedDocuments { get; init; }
}
