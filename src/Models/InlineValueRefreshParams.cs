/*
 * The workspace/inlineValue/refresh request, which has no fields and no result value.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("workspace/inlineValue/refresh")]
public record InlineValueRefreshParams : IRequest;
