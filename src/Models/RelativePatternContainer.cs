/*
 * Provides a container type for relative patterns on top of ContainerBase. It also provides a set
 * of ways to create one from arrays, Collection, List, ImmutableArray, ImmutableList or any
 * IEnumerable. Each path ends in one of the three constructors, which hand the items to the base.
 * Null input to any From overload or implicit operator produces null, so callers can convert
 * optional collections without a separate check.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Immutable;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models
{
    [ExcludeFromCodeCoverage]
    public class RelativePatternContainer: ContainerBase<RelativePattern>
    {
        /// <summary>
        /// Chains to the IEnumerable constructor with Enumerable.Empty, so the parameterless form
        /// and an empty sequence build the same thing.
        /// </summary>
        public RelativePatternContainer() : this(Enumerable.Empty<RelativePattern>()) { }
        public RelativePatternContainer(IEnumerable<RelativePattern>? items) : base(items) { }
        /// <summary>
        /// Receives arrays directly, including arrays built by the compiler from a comma-separated
        /// argument list.
        /// </summary>
        public RelativePatternContainer(params RelativePattern[] items) : base(items) { }

        [return:NotNullIfNotNull("items")]
        public static RelativePatternContainer? From(IEnumerable<RelativePattern>? items) => items is not null ? new RelativePatternContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator RelativePatternContainer?(RelativePattern[]? items) =>
            items is not null ? new RelativePatternContainer(items) : null;

        /// <summary>
        /// For example, From(a, b) wraps a two-element array and yields a two-item container, while
        /// passing a null array yields null.
        /// </summary>
        [return:NotNullIfNotNull("items")]
        public static RelativePatternContainer? From(params RelativePattern[]? items) => items is not null ? new RelativePatternContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator RelativePatternContainer?(Collection<RelativePattern>? items) =>
            items is not null ? new RelativePatternContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static RelativePatternContainer? From(Collection<RelativePattern>? items) => items is not null ? new RelativePatternContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator RelativePatternContainer?(List<RelativePattern>? items) =>
            items is not null ? new RelativePatternContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static RelativePatternContainer? From(List<RelativePattern>? items) => items is not null ? new RelativePatternContainer(items) : null;

        /// <summary>
        /// The in modifier avoids copying the nullable struct. The container is built from the
        /// unwrapped array only when HasValue is true.
        /// </summary>
        [return:NotNullIfNotNull("items")]
        public static implicit operator RelativePatternContainer?(in ImmutableArray<RelativePattern>? items) =>
            items is not null ? new RelativePatternContainer(items.Value) : null;

        [return:NotNullIfNotNull("items")]
        public static RelativePatternContainer? From(in ImmutableArray<RelativePattern>? items) => items is not null ? new RelativePatternContainer(items.Value) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator RelativePatternContainer?(ImmutableList<RelativePattern>? items) =>
            items is not null ? new RelativePatternContainer(items) : null;

        /// <summary>
        /// Mirrors the ImmutableList operator above for callers who prefer an explicit call.
        /// </summary>
        [return:NotNullIfNotNull("items")]
        public static RelativePatternContainer? From(ImmutableList<RelativePattern>? items) => items is not null ? new RelativePatternContainer(items) : null;
    }
}
