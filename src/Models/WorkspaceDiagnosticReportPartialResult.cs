/*
 * One streamed batch of per-document reports for the workspace diagnostic request.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record WorkspaceDiagnosticReportPartialResult
{
    public Container<WorkspaceDocumentDiagnosticReport> Items { get; init; } = new();
}
