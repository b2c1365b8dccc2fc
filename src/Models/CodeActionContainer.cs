/*
 * Wraps code actions in a container type derived from ContainerBase and offers several ways to
 * build one from common collection types. Every From overload and implicit conversion returns null
 * for null input and otherwise calls a constructor, so a missing value never turns into an empty
 * container. The NotNullIfNotNull attributes tell nullable analysis that a non-null source always
 * yields a non-null container.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Immutable;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models
{
    [ExcludeFromCodeCoverage]
    public class CodeActionContainer: ContainerBase<CodeAction>
    {
        /// <summary>
        /// Passes an empty sequence to the IEnumerable overload, so the base gets a real, empty
        /// source instead of null.
        /// </summary>
        public CodeActionContainer() : this(Enumerable.Empty<CodeAction>()) { }
        public CodeActionContainer(IEnumerable<CodeAction>? items) : base(items) { }
        public CodeActionContainer(params CodeAction[] items) : base(items) { }

        /// <summary>
        /// There is no matching implicit operator because C# forbids user-defined conversions from
        /// an interface type, so IEnumerable sources must call From explicitly.
        /// </summary>
        [return:NotNullIfNotNull("items")]
        public static CodeActionContainer? From(IEnumerable<CodeAction>? items) => items is not null ? new CodeActionContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator CodeActionContainer?(CodeAction[]? items) =>
            items is not null ? new CodeActionContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static CodeActionContainer? From(params CodeAction[]? items) => items is not null ? new CodeActionContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator CodeActionContainer?(Collection<CodeAction>? items) =>
            items is not null ? new CodeActionContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static CodeActionContainer? From(Collection<CodeAction>? items) => items is not null ? new CodeActionContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator CodeActionContainer?(List<CodeAction>? items) =>
            items is not null ? new CodeActionContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static CodeActionContainer? From(List<CodeAction>? items) => items is not null ? new CodeActionContainer(items) : null;

        /// <summary>
        /// The nullable ImmutableArray is passed by readonly reference. The null check tests
        /// whether it holds a value, and only then is Value unwrapped.
        /// </summary>
        [return:NotNullIfNotNull("items")]
        public static implicit operator CodeActionContainer?(in ImmutableArray<CodeAction>? items) =>
            items is not null ? new CodeActionContainer(items.Value) : null;

        [return:NotNullIfNotNull("items")]
        public static CodeActionContainer? From(in ImmutableArray<CodeAction>? items) => items is not null ? new CodeActionContainer(items.Value) : null;

        [return:NotNullIfNotNull("items")]
        public static implicit operator CodeActionContainer?(ImmutableList<CodeAction>? items) =>
            items is not null ? new CodeActionContainer(items) : null;

        [return:NotNullIfNotNull("items")]
        public static CodeActionContainer? From(ImmutableList<CodeAction>? items) => items is not null ? new CodeActionContainer(items) : null;
    }
}
