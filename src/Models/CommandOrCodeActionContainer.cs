/*
 * Builds typed containers of CommandOrCodeAction values over ContainerBase, with constructors,
 * From factories and implicit conversions from the common collection types. Each factory and
 * conversion maps a null source to a null result. Otherwise it wraps the items through a
 * constructor that forwards them unchanged, so every path ends in the base class constructor.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[ExcludeFromCodeCoverage]
public class CommandOrCodeActionContainer : ContainerBase<CommandOrCodeAction>
{
    /// <summary>
    /// An empty sequence is forwarded rather than null, so a default-constructed container holds
    /// zero items.
    /// </summary>
    public CommandOrCodeActionContainer() : this(Enumerable.Empty<CommandOrCodeAction>())
    {
    }

    public CommandOrCodeActionContainer(IEnumerable<CommandOrCodeAction> items) : base(items)
    {
    }

    /// <summary>
    /// With params, new CommandOrCodeActionContainer(a, b) builds a two-item container without an
    /// explicit array.
    /// </summary>
    public CommandOrCodeActionContainer(params CommandOrCodeAction[] items) : base(items)
    {
    }

    [return: NotNullIfNotNull("items")]
    public static CommandOrCodeActionContainer? From(IEnumerable<CommandOrCodeAction>? items) => items is null ? null : new CommandOrCodeActionContainer(items);

    /// <summary>
    /// Lets an array be assigned or returned where a container is expected; a null array converts
    /// to null, not to an empty container.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static implicit operator CommandOrCodeActionContainer?(CommandOrCodeAction[]? items) => items is null ? null : new CommandOrCodeActionContainer(items);

    /// <summary>
    /// Called with no arguments, params supplies an empty array and the result is an empty
    /// container; only an explicit null array gives null.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static CommandOrCodeActionContainer? From(params CommandOrCodeAction[]? items) => items is null ? null : new CommandOrCodeActionContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator CommandOrCodeActionContainer?(Collection<CommandOrCodeAction>? items) => items is null ? null : new CommandOrCodeActionContainer(items);

    [return: NotNullIfNotNull("items")]
    public static CommandOrCodeActionContainer? From(Collection<CommandOrCodeAction>? items) => items is null ? null : new CommandOrCodeActionContainer(items);

    /// <summary>
    /// A List argument binds to this overload rather than the IEnumerable one, because its
    /// conversion is an exact match.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static implicit operator CommandOrCodeActionContainer?(List<CommandOrCodeAction>? items) => items is null ? null : new CommandOrCodeActionContainer(items);

    [return: NotNullIfNotNull("items")]
    public static CommandOrCodeActionContainer? From(List<CommandOrCodeAction>? items) => items is null ? null : new CommandOrCodeActionContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator CommandOrCodeActionContainer?(in ImmutableArray<CommandOrCodeAction>? items) => items is null ? null : new CommandOrCodeActionContainer(items.Value);

    [return: NotNullIfNotNull("items")]
    public static CommandOrCodeActionContainer? From(in ImmutableArray<CommandOrCodeAction>? items) => items is null ? null : new CommandOrCodeActionContainer(items.Value);

    [return: NotNullIfNotNull("items")]
    public static implicit operator CommandOrCodeActionContainer?(ImmutableList<CommandOrCodeAction>? items) => items is null ? null : new CommandOrCodeActionContainer(items);

    [return: NotNullIfNotNull("items")]
    public static CommandOrCodeActionContainer? From(ImmutableList<CommandOrCodeAction>? items) => items is null ? null : new CommandOrCodeActionContainer(items);
}
