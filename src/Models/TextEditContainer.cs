/*
 * Collects text edits into a container derived from ContainerBase, together with null-preserving
 * factories and implicit conversions from the usual collection types. Each factory or operator
 * checks for null, then calls the matching constructor, and the constructors forward straight to
 * the base. The implicit operators let an array or list of edits be assigned wherever this
 * container type is expected.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Immutable;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models
{
    [ExcludeFromCodeCoverage]
    public class TextEditContainer: ContainerBase<TextEdit>
    {
        /// <summary>
        /// Forwards an empty sequence rather than null, so the default container starts with no
        /// edits.
        /// </summary>
        public TextEditContainer() : this(Enumerable.Empty<TextEdit>()) { }
        public TextEditContainer(IEnumerable<TextEdit>? items) : base(items) { }
        public TextEditContainer(params TextEdit[] items) : base(items) { }

        [return:NotNullIfNotNull("items")]
        public static TextEditContainer? From(IEnumerable<TextEdit>? items) => items is not null ? new TextEditContainer(items) : null;

        /// <summary>
        /// An array of edits converts implicitly through the params constructor. For example,
        /// assigning a three-element array yields a three-edit container.
        /// </summary>
        [return:NotNullIfNotNull("items")]
        public static implicit operator TextEditContainer?(TextEdit[]? items) =>
            items is not null ? new TextEditContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static TextEditContainer? From(params TextEdit[]? items) => items is not null ? new TextEditContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator TextEditContainer?(Collection<TextEdit>? items) =>
            items is not null ? new TextEditContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static TextEditContainer? From(Collection<TextEdit>? items) => items is not null ? new TextEditContainer(items) : null;

        /// <summary>
        /// List, Collection and ImmutableList each need their own operator because C# applies only
        /// a conversion declared for the exact source type or its base classes.
        /// </summary>
        [return:NotNullIfNotNull("items")]
        public static implicit operator TextEditContainer?(List<TextEdit>? items) =>
            items is not null ? new TextEditContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static TextEditContainer? From(List<TextEdit>? items) => items is not null ? new TextEditContainer(items) : null;

        /// <summary>
        /// Tests HasValue before reading Value, so a nullable with no value returns null instead of
        /// throwing.
        /// </summary>
        [return:NotNullIfNotNull("items")]
        public static implicit operator TextEditContainer?(in ImmutableArray<TextEdit>? items) =>
            items is not null ? new TextEditContainer(items.Value) : null;

        [return:NotNullIfNotNull("items")]
        public static TextEditContainer? From(in ImmutableArray<TextEdit>? items) => items is not null ? new TextEditContainer(items.Value) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator TextEditContainer?(ImmutableList<TextEdit>? items) =>
            items is not null ? new TextEditContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static TextEditContainer? From(ImmutableList<TextEdit>? items) => items is not null ? new TextEditContainer(items) : null;
    }
}
