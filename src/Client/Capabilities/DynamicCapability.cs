/*
 * Base for capabilities whose one flag is dynamic registration, which is false unless set.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;

public record DynamicCapability
{
    public bool DynamicRegistration { get; init; }
}
