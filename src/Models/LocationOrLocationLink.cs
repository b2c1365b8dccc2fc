/*
 * Holds either a Location or a LocationLink, set by whichever constructor is called. IsLocation
 * and IsLocationLink test which side is non-null, implicit conversions accept either kind, and a
 * custom converter handles the JSON.
 */
using Newtonsoft.Json;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[JsonConverter(typeof(LocationOrLocationLinkConverter))]
public record LocationOrLocationLink
{
    public LocationOrLocationLink(Location value) => Location = value;

    public LocationOrLocationLink(LocationLink value) => LocationLink = value;

    public Location? Location { get; }

    public bool IsLocation => Location is not null;

    public LocationLink? LocationLink { get; }

    public bool IsLocationLink => LocationLink is not null;

    public static implicit operator LocationOrLocationLink(Location value) => new(value);

    public static implicit operator LocationOrLocationLink(LocationLink value) => new(value);
}
