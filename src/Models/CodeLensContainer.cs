/*
 * Wraps CodeLens items in a typed container built on ContainerBase<CodeLens>, so that arrays,
 * Collection, List, ImmutableArray, ImmutableList or any sequence can be turned into one. Every
 * factory and conversion checks for null first and returns null; otherwise it hands the items to a
 * constructor that passes them straight to the base class.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// The attribute keeps this class out of code coverage results.
/// </summary>
[ExcludeFromCodeCoverage]
public class CodeLensContainer : ContainerBase<CodeLens>
{
    /// <summary>
    /// Chains to the sequence constructor with an empty sequence, so a new container starts with no
    /// items.
    /// </summary>
    public CodeLensContainer() : this(Enumerable.Empty<CodeLens>())
    {
    }

    public CodeLensContainer(IEnumerable<CodeLens> items) : base(items)
    {
    }

    public CodeLensContainer(params CodeLens[] items) : base(items)
    {
    }

    /// <summary>
    /// NotNullIfNotNull tells nullable analysis that a non-null argument yields a non-null
    /// container, so callers need no null check after passing a known list.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static CodeLensContainer? From(IEnumerable<CodeLens>? items) => items is null ? null : new CodeLensContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator CodeLensContainer?(CodeLens[]? items) => items is null ? null : new CodeLensContainer(items);

    [return: NotNullIfNotNull("items")]
    public static CodeLensContainer? From(params CodeLens[]? items) => items is null ? null : new CodeLensContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator CodeLensContainer?(Collection<CodeLens>? items) => items is null ? null : new CodeLensContainer(items);

    [return: NotNullIfNotNull("items")]
    public static CodeLensContainer? From(Collection<CodeLens>? items) => items is null ? null : new CodeLensContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator CodeLensContainer?(List<CodeLens>? items) => items is null ? null : new CodeLensContainer(items);

    [return: NotNullIfNotNull("items")]
    public static CodeLensContainer? From(List<CodeLens>? items) => items is null ? null : new CodeLensContainer(items);

    /// <summary>
    /// The null test runs before items.Value, so a nullable array with no value maps to a null
    /// container instead of throwing.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static implicit operator CodeLensContainer?(in ImmutableArray<CodeLens>? items) => items is null ? null : new CodeLensContainer(items.Value);

    [return: NotNullIfNotNull("items")]
    public static CodeLensContainer? From(in ImmutableArray<CodeLens>? items) => items is null ? null : new CodeLensContainer(items.Value);

    [return: NotNullIfNotNull("items")]
    public static implicit operator CodeLensContainer?(ImmutableList<CodeLens>? items) => items is null ? null : new CodeLensContainer(items);

    [return: NotNullIfNotNull("items")]
    public static CodeLensContainer? From(ImmutableList<CodeLens>? items) => items is null ? null : new CodeLensContainer(items);
}
