using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// Typed collection of registrations; every construction route ends in the base constructor, so
/// storage rules live in ContainerBase alone.
/// </summary>
[ExcludeFromCodeCoverage]
public class RegistrationContainer : ContainerBase<Registration>
{
    /// <summary>
    /// Empty container: chains to the sequence constructor with zero items rather than passing null
    /// to the base.
    /// </summary>
    public RegistrationContainer() : this(Enumerable.Empty<Registration>())
    {
    }

    public RegistrationContainer(IEnumerable<Registration> items) : base(items)
    {
    }

    /// <summary>
    /// Arrays bind here instead of to the sequence overload, but both hand the items to the same
    /// base constructor.
    /// </summary>
    public RegistrationContainer(params Registration[] items) : base(items)
    {
    }

    /// <summary>
    /// A null source yields null rather than an empty container, so callers can tell "absent" from
    /// "empty"; the attribute lets the compiler track this.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static RegistrationContainer? From(IEnumerable<Registration>? items) => items is null ? null : new RegistrationContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator RegistrationContainer?(Registration[]? items) => items is null ? null : new RegistrationContainer(items);

    /// <summary>
    /// A bare From() call binds here with an empty array, which is not null, so it returns an empty
    /// container.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static RegistrationContainer? From(params Registration[]? items) => items is null ? null : new RegistrationContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator RegistrationContainer?(Collection<Registration>? items) => items is null ? null : new RegistrationContainer(items);

    [return: NotNullIfNotNull("items")]
    public static RegistrationContainer? From(Collection<Registration>? items) => items is null ? null : new RegistrationContainer(items);

    [return: NotNullIfNotNull("items")]
    public static implicit operator RegistrationContainer?(List<Registration>? items) => items is null ? null : new RegistrationContainer(items);

    [return: NotNullIfNotNull("items")]
    public static RegistrationContainer? From(List<Registration>? items) => items is null ? null : new RegistrationContainer(items);

    /// <summary>
    /// The nullable array is taken by reference to avoid a copy; Value is read only after the null
    /// check, so it never throws here.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static implicit operator RegistrationContainer?(in ImmutableArray<Registration>? items) => items is null ? null : new RegistrationContainer(items.Value);

    [return: NotNullIfNotNull("items")]
    public static RegistrationContainer? From(in ImmutableArray<Registration>? items) => items is null ? null : new RegistrationContainer(items.Value);

    [return: NotNullIfNotNull("items")]
    public static implicit operator RegistrationContainer?(ImmutableList<Registration>? items) => items is null ? null : new RegistrationContainer(items);

    [return: NotNullIfNotNull("items")]
    public static RegistrationContainer? From(ImmutableList<Registration>? items) => items is null ? null : new RegistrationContainer(items);
}
