/*
 * Supplies the DocumentHighlight form of the container pattern: three constructors that pass items
 * to ContainerBase, and paired From methods and implicit operators for IEnumerable, array,
 * Collection, List, ImmutableArray and ImmutableList sources. All conversions return null for null
 * input, so a missing source stays absent instead of becoming an empty list. The nullable
 * attributes let the compiler track that.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// Typed collection of document highlights.
/// </summary>
[ExcludeFromCodeCoverage]
public class DocumentHighlightContainer : ContainerBase<DocumentHighlight>
{
    /// <summary>
    /// Delegating to the IEnumerable constructor keeps a single path into the base; the empty
    /// sequence means zero highlights.
    /// </summary>
    public DocumentHighlightContainer() : this(Enumerable.Empty<DocumentHighlight>())
    {
    }

    public DocumentHighlightContainer(IEnumerable<DocumentHighlight> items) : base(items)
    {
    }

    public DocumentHighlightContainer(params DocumentHighlight[] items) : base(items)
    {
    }

    /// <summary>
    /// Acts as the fallback for any sequence type without its own overload, such as a LINQ query,
    /// which is passed to the constructor as given.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static DocumentHighlightContainer? From(IEnumerable<DocumentHighlight>? items) => items is null ? null : new DocumentHighlightContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator DocumentHighlightContainer?(DocumentHighlight[]? items) => items is null ? null : new DocumentHighlightContainer(items);

    [return: NotNullIfNotNull("items")]
    public static DocumentHighlightContainer? From(params DocumentHighlight[]? items) => items is null ? null : new DocumentHighlightContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator DocumentHighlightContainer?(Collection<DocumentHighlight>? items) => items is null ? null : new DocumentHighlightContainer(items);

    [return: NotNullIfNotNull("items")]
    public static DocumentHighlightContainer? From(Collection<DocumentHighlight>? items) => items is null ? null : new DocumentHighlightContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator DocumentHighlightContainer?(List<DocumentHighlight>? items) => items is null ? null : new DocumentHighlightContainer(items);

    [return: NotNullIfNotNull("items")]
    public static DocumentHighlightContainer? From(List<DocumentHighlight>? items) => items is null ? null : new DocumentHighlightContainer(items);

    /// <summary>
    /// The ImmutableArray is nullable and taken by in reference; when it has a value, items.Value
    /// unwraps it to the struct, which the IEnumerable constructor then receives.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static implicit operator DocumentHighlightContainer?(in ImmutableArray<DocumentHighlight>? items) => items is null ? null : new DocumentHighlightContainer(items.Value);

    [return: NotNullIfNotNull("items")]
    public static DocumentHighlightContainer? From(in ImmutableArray<DocumentHighlight>? items) => items is null ? null : new DocumentHighlightContainer(items.Value);

    /// <summary>
    /// ImmutableList input also goes through the IEnumerable constructor, since no constructor
    /// takes it directly.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static implicit operator DocumentHighlightContainer?(ImmutableList<DocumentHighlight>? items) => items is null ? null : new DocumentHighlightContainer(items);

    [return: NotNullIfNotNull("items")]
    public static DocumentHighlightContainer? From(ImmutableList<DocumentHighlight>? items) => items is null ? null : new DocumentHighlightContainer(items);
}
