using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// A read-only list that travels as a JSON array; a container type is read back through its
/// constructor that takes the items.
/// </summary>
public abstract class ContainerBase<T> : IReadOnlyList<T>
{
    private readonly T[] _items;

    protected ContainerBase(IEnumerable<T>? items) => _items = items?.ToArray() ?? [];

    public int Count => _items.Length;

    public T this[int index] => _items[index];

    public IEnumerator<T> GetEnumerator() => ( (IEnumerable<T>) _items ).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
