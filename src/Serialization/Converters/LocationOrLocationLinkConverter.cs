/*
 * Supplies UnionConverter's hooks for the union of Location and LocationLink, writing whichever
 * side is set.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

public class LocationOrLocationLinkConverter : UnionConverter<LocationOrLocationLink>
{
    protected override object? Held(LocationOrLocationLink value) => value.IsLocation ? value.Location : value.LocationLink;

    /// <summary>
    /// Only a link has targetUri, so its absence picks Location. A token that has the field, even
    /// with a null value, is read as a LocationLink.
    /// </summary>
    protected override LocationOrLocationLink Read(JToken token, JsonSerializer serializer) =>
        token["targetUri"] is null
            ? new LocationOrLocationLink(token.ToObject<Location>(serializer)!)
            : new LocationOrLocationLink(token.ToObject<LocationLink>(serializer)!);
}
