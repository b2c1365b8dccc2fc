/*
 * Holds either a SymbolInformation or a DocumentSymbol, set by whichever constructor or implicit
 * conversion built it, so one list can mix both shapes. JSON goes through the converter named in
 * its attribute.
 */
using Newtonsoft.Json;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[JsonConverter(typeof(SymbolInformationOrDocumentSymbolConverter))]
public record SymbolInformationOrDocumentSymbol
{
    /// <summary>
    /// Through these constructors, only the given side is set. Passing null leaves both sides
    /// unset, so both Is flags read false.
    /// </summary>
    public SymbolInformationOrDocumentSymbol(SymbolInformation value) => SymbolInformation = value;

    public SymbolInformationOrDocumentSymbol(DocumentSymbol value) => DocumentSymbol = value;

    public SymbolInformation? SymbolInformation { get; }

    public bool IsSymbolInformation => SymbolInformation is not null;

    public DocumentSymbol? DocumentSymbol { get; }

    public bool IsDocumentSymbol => DocumentSymbol is not null;

    public static implicit operator SymbolInformationOrDocumentSymbol(SymbolInformation value) => new(value);

    public static implicit operator SymbolInformationOrDocumentSymbol(DocumentSymbol value) => new(value);
}
