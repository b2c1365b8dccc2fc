/*
 * The workspace semantic tokens refresh request, which has no parameters and no result value.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("workspace/semanticTokens/refresh")]
public record SemanticTokensRefreshParams : IRequest;
