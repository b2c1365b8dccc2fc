/*
 * Holds typed code lenses and converts implicitly to the untyped CodeLensContainer, mapping each
 * lens through CodeLens.From so its data becomes JSON.
 */
using System.Collections.Generic;
using System.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public class CodeLensContainer<T> : ContainerBase<CodeLens<T>>
{
    public CodeLensContainer(IEnumerable<CodeLens<T>> items) : base(items)
    {
    }

    public CodeLensContainer(params CodeLens<T>[] items) : base(items)
    {
    }

    public static implicit operator CodeLensContainer(CodeLensContainer<T> container) => new(container.Select(CodeLens.From));
}
