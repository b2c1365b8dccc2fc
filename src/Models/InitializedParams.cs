/*
 * The initialized notification, which has no fields and returns no value.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("initialized")]
public record InitializedParams : IRequest;
