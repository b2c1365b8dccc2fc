/*
 * The workspace/inlayHint/refresh request, which has no fields and no result value.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("workspace/inlayHint/refresh")]
public record InlayHintRefreshParams : IRequest;
