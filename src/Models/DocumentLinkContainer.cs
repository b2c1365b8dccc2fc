/*
 * Turns DocumentLink collections into a DocumentLinkContainer, a ContainerBase<DocumentLink>
 * subtype, through constructors, static From methods and implicit operators. Each From method
 * shares its source type with an operator and makes the same null check, so explicit and implicit
 * calls give the same result.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[ExcludeFromCodeCoverage]
public class DocumentLinkContainer : ContainerBase<DocumentLink>
{
    /// <summary>
    /// Gives a container with zero links, and no null reaches the base from here.
    /// </summary>
    public DocumentLinkContainer() : this(Enumerable.Empty<DocumentLink>())
    {
    }

    public DocumentLinkContainer(IEnumerable<DocumentLink> items) : base(items)
    {
    }

    /// <summary>
    /// Accepts links one by one or as an array; both bind here instead of to the IEnumerable
    /// constructor.
    /// </summary>
    public DocumentLinkContainer(params DocumentLink[] items) : base(items)
    {
    }

    [return: NotNullIfNotNull("items")]
    public static DocumentLinkContainer? From(IEnumerable<DocumentLink>? items) => items is null ? null : new DocumentLinkContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator DocumentLinkContainer?(DocumentLink[]? items) => items is null ? null : new DocumentLinkContainer(items);

    [return: NotNullIfNotNull("items")]
    public static DocumentLinkContainer? From(params DocumentLink[]? items) => items is null ? null : new DocumentLinkContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator DocumentLinkContainer?(Collection<DocumentLink>? items) => items is null ? null : new DocumentLinkContainer(items);

    [return: NotNullIfNotNull("items")]
    public static DocumentLinkContainer? From(Collection<DocumentLink>? items) => items is null ? null : new DocumentLinkContainer(items);

    /// <summary>
    /// Because the conversion is implicit, a method returning DocumentLinkContainer can simply
    /// return a List of links; null stays null.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static implicit operator DocumentLinkContainer?(List<DocumentLink>? items) => items is null ? null : new DocumentLinkContainer(items);

    [return: NotNullIfNotNull("items")]
    public static DocumentLinkContainer? From(List<DocumentLink>? items) => items is null ? null : new DocumentLinkContainer(items);

    /// <summary>
    /// Example: a null ImmutableArray&lt;DocumentLink&gt;? converts to null, while one holding
    /// three links is unwrapped with items.Value and passed to the sequence constructor.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static implicit operator DocumentLinkContainer?(in ImmutableArray<DocumentLink>? items) => items is null ? null : new DocumentLinkContainer(items.Value);

    [return: NotNullIfNotNull("items")]
    public static DocumentLinkContainer? From(in ImmutableArray<DocumentLink>? items) => items is null ? null : new DocumentLinkContainer(items.Value);

    [return: NotNullIfNotNull("items")]
    public static implicit operator DocumentLinkContainer?(ImmutableList<DocumentLink>? items) => items is null ? null : new DocumentLinkContainer(items);

    [return: NotNullIfNotNull("items")]
    public static DocumentLinkContainer? From(ImmutableList<DocumentLink>? items) => items is null ? null : new DocumentLinkContainer(items);
}
