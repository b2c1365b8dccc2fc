/*
 * Gives registrations a container type based on ContainerBase, with factory and conversion members
 * for the common .NET collection types. Constructors pass their items straight to the base, and
 * the static From overloads and implicit operators add only a null guard. The
 * ExcludeFromCodeCoverage attribute keeps coverage tools from counting these members.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Immutable;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models
{
    [ExcludeFromCodeCoverage]
    public class RegistrationContainer: ContainerBase<Registration>
    {
        /// <summary>
        /// Supplies an empty sequence, so a container built without arguments holds zero
        /// registrations.
        /// </summary>
        public RegistrationContainer() : this(Enumerable.Empty<Registration>()) { }
        public RegistrationContainer(IEnumerable<Registration>? items) : base(items) { }
        public RegistrationContainer(params Registration[] items) : base(items) { }

        [return:NotNullIfNotNull("items")]
        public static RegistrationContainer? From(IEnumerable<Registration>? items) => items is not null ? new RegistrationContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator RegistrationContainer?(Registration[]? items) =>
            items is not null ? new RegistrationContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static RegistrationContainer? From(params Registration[]? items) => items is not null ? new RegistrationContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator RegistrationContainer?(Collection<Registration>? items) =>
            items is not null ? new RegistrationContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static RegistrationContainer? From(Collection<Registration>? items) => items is not null ? new RegistrationContainer(items) : null;

        /// <summary>
        /// A List source matches this operator and not the Collection one, because List does not
        /// derive from Collection.
        /// </summary>
        [return:NotNullIfNotNull("items")]
        public static implicit operator RegistrationContainer?(List<Registration>? items) =>
            items is not null ? new RegistrationContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static RegistrationContainer? From(List<Registration>? items) => items is not null ? new RegistrationContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator RegistrationContainer?(in ImmutableArray<Registration>? items) =>
            items is not null ? new RegistrationContainer(items.Value) : null;

        /// <summary>
        /// A non-null ImmutableArray is unwrapped and then boxed into an IEnumerable when it is
        /// handed to the base through the IEnumerable constructor.
        /// </summary>
        [return:NotNullIfNotNull("items")]
        public static RegistrationContainer? From(in ImmutableArray<Registration>? items) => items is not null ? new RegistrationContainer(items.Value) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator RegistrationContainer?(ImmutableList<Registration>? items) =>
            items is not null ? new RegistrationContainer(items) : null;

        /// <summary>
        /// ImmutableList is a reference type, so unlike the ImmutableArray overloads it needs no
        /// Value unwrapping.
        /// </summary>
        [return:NotNullIfNotNull("items")]
        public static RegistrationContainer? From(ImmutableList<Registration>? items) => items is not null ? new RegistrationContainer(items) : null;
    }
}
