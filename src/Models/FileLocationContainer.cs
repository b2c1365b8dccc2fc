/*
 * Packages file locations into a ContainerBase-derived container. It supplies factory methods and
 * implicit conversions from arrays, Collection, List, ImmutableArray and ImmutableList. Each
 * factory and conversion returns null when given null and otherwise builds a new container through
 * the constructors. Because the conversions are implicit, code typed to return this container can
 * return one of those collections directly.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Immutable;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models
{
    [ExcludeFromCodeCoverage]
    public class FileLocationContainer: ContainerBase<FileLocation>
    {
        public FileLocationContainer() : this(Enumerable.Empty<FileLocation>()) { }
        public FileLocationContainer(IEnumerable<FileLocation>? items) : base(items) { }
        /// <summary>
        /// An array argument binds here in normal form. A call with no arguments prefers the
        /// parameterless constructor over the expanded params form, and both end with an empty
        /// sequence.
        /// </summary>
        public FileLocationContainer(params FileLocation[] items) : base(items) { }

        [return:NotNullIfNotNull("items")]
        public static FileLocationContainer? From(IEnumerable<FileLocation>? items) => items is not null ? new FileLocationContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator FileLocationContainer?(FileLocation[]? items) =>
            items is not null ? new FileLocationContainer(items) : null;

        /// <summary>
        /// Because of params, From() with no arguments receives an empty, non-null array and
        /// returns an empty container rather than null.
        /// </summary>
        [return:NotNullIfNotNull("items")]
        public static FileLocationContainer? From(params FileLocation[]? items) => items is not null ? new FileLocationContainer(items) : null;

        /// <summary>
        /// Collection, List and ImmutableList sources all reach the IEnumerable constructor; only
        /// arrays use the params one.
        /// </summary>
        [return:NotNullIfNotNull("items")]
        public static implicit operator FileLocationContainer?(Collection<FileLocation>? items) =>
            items is not null ? new FileLocationContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static FileLocationContainer? From(Collection<FileLocation>? items) => items is not null ? new FileLocationContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator FileLocationContainer?(List<FileLocation>? items) =>
            items is not null ? new FileLocationContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static FileLocationContainer? From(List<FileLocation>? items) => items is not null ? new FileLocationContainer(items) : null;

        /// <summary>
        /// Only a nullable holding a value is unwrapped and passed on. A missing value gives null,
        /// as in the other conversions.
        /// </summary>
        [return:NotNullIfNotNull("items")]
        public static implicit operator FileLocationContainer?(in ImmutableArray<FileLocation>? items) =>
            items is not null ? new FileLocationContainer(items.Value) : null;

        [return:NotNullIfNotNull("items")]
        public static FileLocationContainer? From(in ImmutableArray<FileLocation>? items) => items is not null ? new FileLocationContainer(items.Value) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator FileLocationContainer?(ImmutableList<FileLocation>? items) =>
            items is not null ? new FileLocationContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static FileLocationContainer? From(ImmutableList<FileLocation>? items) => items is not null ? new FileLocationContainer(items) : null;
    }
}
