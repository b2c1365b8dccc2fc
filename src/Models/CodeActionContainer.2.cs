using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// Typed collection of code actions, built the same way as the other containers: every route ends
/// in ContainerBase.
/// </summary>
[ExcludeFromCodeCoverage]
public class CodeActionContainer : ContainerBase<CodeAction>
{
    /// <summary>
    /// Zero items go to the sequence constructor, so the default container is empty, never null.
    /// </summary>
    public CodeActionContainer() : this(Enumerable.Empty<CodeAction>())
    {
    }

    public CodeActionContainer(IEnumerable<CodeAction> items) : base(items)
    {
    }

    public CodeActionContainer(params CodeAction[] items) : base(items)
    {
    }

    /// <summary>
    /// Null in, null out; any non-null sequence, even an empty one, gives a container.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static CodeActionContainer? From(IEnumerable<CodeAction>? items) => items is null ? null : new CodeActionContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator CodeActionContainer?(CodeAction[]? items) => items is null ? null : new CodeActionContainer(items);

    /// <summary>
    /// With params, From() and no arguments receive an empty array, not null, and so give an empty
    /// container.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static CodeActionContainer? From(params CodeAction[]? items) => items is null ? null : new CodeActionContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator CodeActionContainer?(Collection<CodeAction>? items) => items is null ? null : new CodeActionContainer(items);

    [return: NotNullIfNotNull("items")]
    public static CodeActionContainer? From(Collection<CodeAction>? items) => items is null ? null : new CodeActionContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator CodeActionContainer?(List<CodeAction>? items) => items is null ? null : new CodeActionContainer(items);

    [return: NotNullIfNotNull("items")]
    public static CodeActionContainer? From(List<CodeAction>? items) => items is null ? null : new CodeActionContainer(items);

    /// <summary>
    /// A null nullable ImmutableArray returns null before Value is read; a present one is handed
    /// over as its unwrapped value.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static implicit operator CodeActionContainer?(in ImmutableArray<CodeAction>? items) => items is null ? null : new CodeActionContainer(items.Value);

    [return: NotNullIfNotNull("items")]
    public static CodeActionContainer? From(in ImmutableArray<CodeAction>? items) => items is null ? null : new CodeActionContainer(items.Value);

    [return: NotNullIfNotNull("items")]
    public static implicit operator CodeActionContainer?(ImmutableList<CodeAction>? items) => items is null ? null : new CodeActionContainer(items);

    [return: NotNullIfNotNull("items")]
    public static CodeActionContainer? From(ImmutableList<CodeAction>? items) => items is null ? null : new CodeActionContainer(items);
}
