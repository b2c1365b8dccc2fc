/*
 * A read-only list of LocationOrLocationLink items, built empty, from a sequence or from params
 * arguments.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public class LocationOrLocationLinks : ContainerBase<LocationOrLocationLink>
{
    public LocationOrLocationLinks() : this(Enumerable.Empty<LocationOrLocationLink>())
    {
    }

    public LocationOrLocationLinks(IEnumerable<LocationOrLocationLink> items) : base(items)
    {
    }

    public LocationOrLocationLinks(params LocationOrLocationLink[] items) : base(items)
    {
    }

    /// <summary>
    /// Null yields null rather than an empty list, matching the nullable answer type of
    /// ImplementationParams; a non-null sequence is copied into a new instance.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static LocationOrLocationLinks? From(IEnumerable<LocationOrLocationLink>? items) => items is null ? null : new LocationOrLocationLinks(items);
}
