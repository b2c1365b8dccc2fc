/*
 * The workspace diagnostic answer, a list of per-document reports. From builds it from one partial
 * batch and shares that batch's Items container.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record WorkspaceDiagnosticReport
{
    public Container<WorkspaceDocumentDiagnosticReport> Items { get; init; } = new();

    public static WorkspaceDiagnosticReport From(WorkspaceDiagnosticReportPartialResult partial) => new() { Items = partial.Items };
}
