/*
 * A single theory serializes each union value with Serializer.Instance and reads it back as the
 * same union type. It then checks that the property named in the data row is set on the result,
 * and that serializing the result again gives the same JSON. Each row pairs a union built from one
 * kind of value with the name of the property that exposes that kind.
 */
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization;
using Xunit;
using Range = OmniSharp.Extensions.LanguageServer.Protocol.Models.Range;

namespace LanguageProtocol.Tests;

/// <summary>
/// A union travels as the one value it holds and reads back as that kind.
/// </summary>
public class UnionTests
{
    /// <summary>
    /// The range shared by every value in the rows.
    /// </summary>
    private static readonly Range Line = new() { Start = new Position { Line = 2 }, End = new Position { Line = 2, Character = 7 } };

    /// <summary>
    /// Each union type appears once per side, so every side is round-tripped. ProgressToken 7
    /// against "7" separates the number side from the string side.
    /// </summary>
    public static TheoryData<object, string> Unions => new()
    {
        { new LocationOrLocationLink(new Location { Uri = "file:///a.cs", Range = Line }), "Location" },
        { new LocationOrLocationLink(new LocationLink { TargetUri = "file:///a.cs", TargetRange = Line, TargetSelectionRange = Line }), "LocationLink" },
        {
            new SymbolInformationOrDocumentSymbol(new SymbolInformation { Name = "A", Kind = SymbolKind.Class, Location = new Location { Uri = "file:///a.cs", Range = Line } }),
            "SymbolInformation"
        },
        { new SymbolInformationOrDocumentSymbol(new DocumentSymbol { Name = "A", Kind = SymbolKind.Class, Range = Line, SelectionRange = Line }), "DocumentSymbol" },
        { new CommandOrCodeAction(new Command { Title = "Run", Name = "run" }), "Command" },
        { new CommandOrCodeAction(new CodeAction { Title = "Fix" }), "CodeAction" },
        { new SemanticTokensFullOrDelta(new SemanticTokens { Data = [0, 1, 2, 3, 4] }), "Full" },
        { new SemanticTokensFullOrDelta(new SemanticTokensDelta { Edits = new(new SemanticTokensEdit { Start = 1 }) }), "Delta" },
        { new SemanticTokensFullOrDeltaPartialResult(new SemanticTokensPartialResult { Data = [0, 1, 2, 3, 4] }), "Full" },
        { new SemanticTokensFullOrDeltaPartialResult(new SemanticTokensDeltaPartialResult { Edits = new(new SemanticTokensEdit { Start = 1 }) }), "Delta" },
        { new RelatedDocumentDiagnosticReport(new RelatedFullDocumentDiagnosticReport()), "Full" },
        { new RelatedDocumentDiagnosticReport(new RelatedUnchangedDocumentDiagnosticReport { ResultId = "1" }), "Unchanged" },
        { new ProgressToken(7), "Long" },
        { new ProgressToken("7"), "String" }
    };

    [Theory]
    [MemberData(nameof(Unions))]
    public void A_union_reads_back_as_the_value_it_holds(object union, string held)
    {
        // Serialized to a JToken first, so that both the object and its JSON can be compared.
        var json = JToken.FromObject(union, Serializer.Instance);
        // Deserialized as the union's runtime type, not as object, so the union's own conversion
        // reads the value.
        var back = json.ToObject(union.GetType(), Serializer.Instance)!;

        // The property is looked up by the name in the row. A name with no matching property makes
        // the lookup return null and the test fail there.
        Assert.NotNull(union.GetType().GetProperty(held)!.GetValue(back));
        // A deep token comparison shows that the round trip neither adds nor loses data.
        Assert.Equal(json, JToken.FromObject(back, Serializer.Instance), JToken.EqualityComparer);
    }
}
