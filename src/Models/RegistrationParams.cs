/*
 * The client/registerCapability request, which carries registrations, a new RegistrationContainer
 * by default, and is answered with Unit.
 */
using MediatR;
using OmniSharp.Extensions.JsonRpc;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[Method("client/registerCapability")]
public record RegistrationParams : IRequest<Unit>
{
    public RegistrationContainer Registrations { get; init; } = new();
}
