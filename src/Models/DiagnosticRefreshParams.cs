/*
 * The workspace/diagnostic/refresh request, which has no fields and returns no value.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("workspace/diagnostic/refresh")]
public record DiagnosticRefreshParams : IRequest;
