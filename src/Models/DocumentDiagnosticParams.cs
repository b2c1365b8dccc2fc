using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// Params of textDocument/diagnostic; the answer is a report that may be null, and each partial
/// result carries related documents.
/// </summary>
[Method("textDocument/diagnostic")]
public record DocumentDiagnosticParams : IPartialItemRequest<RelatedDocumentDiagnosticReport?, DocumentDiagnosticReportPartialResult>
{
    public TextDocumentIdentifier TextDocument { get; init; } = null!;

    public ProgressToken? PartialResultToken { get; set; }
}
