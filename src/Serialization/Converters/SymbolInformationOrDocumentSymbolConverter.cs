/*
 * Converts the symbol union to and from JSON through UnionConverter. Writing emits whichever value
 * the union holds. Reading builds SymbolInformation when the object has a location property, and
 * DocumentSymbol otherwise.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

public class SymbolInformationOrDocumentSymbolConverter : UnionConverter<SymbolInformationOrDocumentSymbol>
{
    protected override object? Held(SymbolInformationOrDocumentSymbol value) => value.IsSymbolInformation ? value.SymbolInformation : value.DocumentSymbol;

    protected override SymbolInformationOrDocumentSymbol Read(JToken token, JsonSerializer serializer) =>
        token["location"] is not null
            ? new SymbolInformationOrDocumentSymbol(token.ToObject<SymbolInformation>(serializer)!)
            : new SymbolInformationOrDocumentSymbol(token.ToObject<DocumentSymbol>(serializer)!);
}
