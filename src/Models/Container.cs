/*
 * A generic read-only container that can be built from arrays, Collection, List, ImmutableArray,
 * ImmutableList or any sequence. Each From method and each implicit operator maps null to null and
 * anything else to a new Container. The NotNullIfNotNull attribute lets nullable analysis see that
 * rule. The constructors pass the items to ContainerBase, which copies them into its own array
 * with ToArray.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// Container of any item type, built the same ways as the typed containers: null in, null out.
/// </summary>
public class Container<T> : ContainerBase<T>
{
    /// <summary>
    /// Starts from an empty sequence, so Count is 0; this is what the `= new()` property
    /// initializers in the other models produce.
    /// </summary>
    public Container() : this(Enumerable.Empty<T>())
    {
    }

    public Container(IEnumerable<T> items) : base(items)
    {
    }

    public Container(params T[] items) : base(items)
    {
    }

    /// <summary>
    /// Null stays null rather than becoming an empty container, so an absent list can be told apart
    /// from an empty one; by contrast, new Container&lt;T&gt;(null) gives Count 0.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static Container<T>? From(IEnumerable<T>? items) => items is null ? null : new Container<T>(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator Container<T>?(T[]? items) => items is null ? null : new Container<T>(items);

    [return: NotNullIfNotNull("items")]
    public static Container<T>? From(params T[]? items) => items is null ? null : new Container<T>(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator Container<T>?(Collection<T>? items) => items is null ? null : new Container<T>(items);

    [return: NotNullIfNotNull("items")]
    public static Container<T>? From(Collection<T>? items) => items is null ? null : new Container<T>(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator Container<T>?(List<T>? items) => items is null ? null : new Container<T>(items);

    [return: NotNullIfNotNull("items")]
    public static Container<T>? From(List<T>? items) => items is null ? null : new Container<T>(items);

    /// <summary>
    /// The nullable ImmutableArray is passed by reference with in; the null check tests HasValue,
    /// and Value unwraps the array before its items are copied.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static implicit operator Container<T>?(in ImmutableArray<T>? items) => items is null ? null : new Container<T>(items.Value);

    [return: NotNullIfNotNull("items")]
    public static Container<T>? From(in ImmutableArray<T>? items) => items is null ? null : new Container<T>(items.Value);

    [return: NotNullIfNotNull("items")]
    public static implicit operator Container<T>?(ImmutableList<T>? items) => items is null ? null : new Container<T>(items);

    [return: NotNullIfNotNull("items")]
    public static Container<T>? From(ImmutableList<T>? items) => items is null ? null : new Container<T>(items);
}
