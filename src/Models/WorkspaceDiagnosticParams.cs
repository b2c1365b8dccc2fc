/*
 * Parameters of the workspace diagnostic request: result ids from earlier reports (empty by
 * default), and a token for streaming batches of reports.
 */
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("workspace/diagnostic")]
public record WorkspaceDiagnosticParams : IPartialItemRequest<WorkspaceDiagnosticReport, WorkspaceDiagnosticReportPartialResult>
{
    public Container<PreviousResultId> PreviousResultIds { get; init; } = new();

    public ProgressToken? PartialResultToken { get; set; }
}
