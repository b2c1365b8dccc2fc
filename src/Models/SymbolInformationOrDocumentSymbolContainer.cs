/*
 * A container of mixed symbol entries. It can be built from a sequence or from an argument list,
 * and the parameterless constructor starts empty.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public class SymbolInformationOrDocumentSymbolContainer : ContainerBase<SymbolInformationOrDocumentSymbol>
{
    public SymbolInformationOrDocumentSymbolContainer() : this(Enumerable.Empty<SymbolInformationOrDocumentSymbol>())
    {
    }

    public SymbolInformationOrDocumentSymbolContainer(IEnumerable<SymbolInformationOrDocumentSymbol> items) : base(items)
    {
    }

    public SymbolInformationOrDocumentSymbolContainer(params SymbolInformationOrDocumentSymbol[] items) : base(items)
    {
    }

    /// <summary>
    /// Null in gives null out, and the NotNullIfNotNull attribute tells the compiler so; any other
    /// sequence is wrapped in a new container.
    /// </summary>
    [return: NotNullIfNotNull("items")]
    public static SymbolInformationOrDocumentSymbolContainer? From(IEnumerable<SymbolInformationOrDocumentSymbol>? items) => items is null ? null : new SymbolInformationOrDocumentSymbolContainer(items);
}
