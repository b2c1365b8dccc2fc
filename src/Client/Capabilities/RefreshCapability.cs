/*
 * Base for workspace capabilities whose one flag is refresh support, false by default.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;

public record RefreshCapability
{
    public bool RefreshSupport { get; init; }
}
