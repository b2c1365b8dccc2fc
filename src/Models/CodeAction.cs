/*
 * A code action that is itself the codeAction/resolve request, answered with a filled-in
 * CodeAction.
 */
using MediatR;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("codeAction/resolve")]
public record CodeAction : IRequest<CodeAction>
{
    public string Title { get; init; } = null!;

    public WorkspaceEdit? Edit { get; init; }

    public JToken? Data { get; init; }
}
