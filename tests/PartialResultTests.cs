/*
 * Each test connects a client and a server, registers an Observe… (or whole-answer) handler on the
 * server, starts the pair, and then collects both the partial values and the awaited result of one
 * client request through Follow. The handlers push values with OnNext and end with OnCompleted.
 * The assertions then check two things: how the pushes were split into partial values, and what
 * the awaited result holds. Handlers must be registered before Start is awaited, and every test
 * follows that order. The last test sends the same kind of request through SendRequest to show
 * that the pushed values still arrive as one answer.
 */
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Document;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Progress;
using OmniSharp.Extensions.LanguageServer.Protocol.Workspace;
using Xunit;
using Range = OmniSharp.Extensions.LanguageServer.Protocol.Models.Range;

namespace LanguageProtocol.Tests;

/// <summary>
/// What an Observe… handler pushes reaches the client as partial values over
/// $/progress, and the awaited result is built from them.
/// </summary>
public class PartialResultTests
{
    /// <summary>
    /// Shared document identifier that every request in this file names. The handlers ignore it.
    /// </summary>
    private static readonly TextDocumentIdentifier Document = new() { Uri = "file:///a.txt" };
    private static readonly Range Line = new() { Start = new Position { Line = 1 }, End = new Position { Line = 1, Character = 9 } };

    /// <summary>
    /// Returns every partial value the request emitted, in order, together with its final awaited
    /// result.
    /// </summary>
    private static async Task<(IList<TItem> Partials, TResponse Result)> Follow<TItem, TResponse>(IRequestProgressObservable<TItem, TResponse> request)
    {
        // ToTask subscribes at once, so the list starts gathering partial values before the
        // response itself is awaited.
        var partials = request.ToList().ToTask();
        // Awaiting the request observable yields the assembled final response.
        var result = await request;
        // The timeout turns a stream that never completes into a failed test instead of a hang.
        return (await partials.WaitAsync(Connected.Timeout), result);
    }

    [Fact]
    public async Task DocumentColor_streams_its_colors()
    {
        await using var connected = new Connected();
        var red = new ColorInformation { Range = Line, Color = new Color { Red = 1, Alpha = 1 } };
        var blue = new ColorInformation { Range = Line, Color = new Color { Blue = 1, Alpha = 1 } };
        // The second argument is the registration options delegate. It is given as null here.
        connected.Server.ObserveDocumentColor(
            (_, results) =>
            {
                results.OnNext([red]);
                results.OnNext([blue]);
                results.OnCompleted();
            }, null!
        );
        await connected.Start();

        var (partials, colors) = await Follow(connected.Client.RequestDocumentColor(new DocumentColorParams { TextDocument = Document }));

        // Each OnNext call becomes its own partial value, in push order: first [red], then [blue].
        Assert.Equal([[red], [blue]], partials);
        // The awaited result joins the pushed arrays in order, giving [red, blue].
        Assert.Equal([red, blue], colors);
    }

    [Fact]
    public async Task DocumentSymbol_streams_its_symbols()
    {
        await using var connected = new Connected();
        var symbol = new DocumentSymbol { Name = "Main", Kind = SymbolKind.Function, Range = Line, SelectionRange = Line };
        connected.Server.ObserveDocumentSymbol(
            (_, results) =>
            {
                results.OnNext([symbol]);
                results.OnCompleted();
            }, null
        );
        await connected.Start();

        var (partials, symbols) = await Follow(connected.Client.RequestDocumentSymbol(new DocumentSymbolParams { TextDocument = Document }));

        // One push of one symbol gives one partial holding one entry, and the DocumentSymbol side
        // of that entry is the pushed symbol.
        Assert.Equal(symbol, Assert.Single(Assert.Single(partials)).DocumentSymbol);
        Assert.Equal(symbol, Assert.Single(symbols).DocumentSymbol);
    }

    [Fact]
    public async Task Implementation_streams_its_locations()
    {
        await using var connected = new Connected();
        var location = new Location { Uri = "file:///b.txt", Range = Line };
        var link = new LocationLink { TargetUri = "file:///c.txt", TargetRange = Line, TargetSelectionRange = Line };
        connected.Server.ObserveImplementation(
            (_, results, _) =>
            {
                results.OnNext([location, link]);
                results.OnCompleted();
            }, null
        );
        await connected.Start();

        var (partials, locations) = await Follow(connected.Client.RequestImplementation(new ImplementationParams { TextDocument = Document, Position = Line.Start }));

        // Both items were pushed in a single OnNext, so they arrive as one partial value of two
        // entries.
        Assert.Equal(2, Assert.Single(partials)!.Count());
        // The result keeps the union per entry: the first entry holds only a Location, and the
        // second holds only a LocationLink.
        Assert.Equal([location, null], locations!.Select(found => found.Location));
        Assert.Equal([null, link], locations!.Select(found => found.LocationLink));
    }

    [Fact]
    public async Task SemanticTokensFull_streams_its_tokens()
    {
        await using var connected = new Connected();
        connected.Server.ObserveSemanticTokensFull(
            (_, results) =>
            {
                results.OnNext(new SemanticTokensPartialResult { Data = [0, 0, 4, 1, 0] });
                results.OnNext(new SemanticTokensPartialResult { Data = [1, 0, 4, 1, 0] });
                results.OnCompleted();
            }, null!
        );
        await connected.Start();

        var (partials, tokens) = await Follow(connected.Client.RequestSemanticTokensFull(new SemanticTokensParams { TextDocument = Document }));

        // Each partial keeps its own five numbers; the two pushes are not merged at this stage.
        Assert.Equal([[0, 0, 4, 1, 0], [1, 0, 4, 1, 0]], partials.Select(partial => partial.Data));
        // The awaited tokens equal the last pushed data, [1, 0, 4, 1, 0], and not the ten numbers
        // of both pushes together.
        Assert.Equal([1, 0, 4, 1, 0], tokens.Data);
    }

    [Fact]
    public async Task SemanticTokensFull_answered_whole_is_also_observed_as_one_value()
    {
        await using var connected = new Connected();
        // This is a plain On… handler that answers with whole tokens, so it pushes no partial
        // values itself.
        connected.Server.OnSemanticTokensFull(_ => Task.FromResult(new SemanticTokens { ResultId = "1", Data = [0, 0, 4, 1, 0] }), null!);
        await connected.Start();

        var (partials, tokens) = await Follow(connected.Client.RequestSemanticTokensFull(new SemanticTokensParams { TextDocument = Document }));

        // The whole answer is still seen by the partial stream, as exactly one value carrying the
        // same data.
        Assert.Equal([0, 0, 4, 1, 0], Assert.Single(partials).Data);
        // The ResultId survives in the awaited result.
        Assert.Equal("1", tokens.ResultId);
    }

    [Fact]
    public async Task SemanticTokensDelta_streams_its_edits()
    {
        await using var connected = new Connected();
        var edit = new SemanticTokensEdit { Start = 5, DeleteCount = 5 };
        connected.Server.ObserveSemanticTokensDelta(
            (_, results) =>
            {
                // The delta partial holds a single edit that replaces five entries starting at
                // index 5.
                results.OnNext(new SemanticTokensDeltaPartialResult { Edits = new(edit) });
                results.OnCompleted();
            }, null
        );
        await connected.Start();

        var (partials, delta) = await Follow(connected.Client.RequestSemanticTokensDelta(new SemanticTokensDeltaParams { TextDocument = Document, PreviousResultId = "1" }));

        // The one partial carries the edit inside its Delta branch.
        Assert.Equal(edit, Assert.Single(Assert.Single(partials)!.Delta!.Edits));
        // The awaited result reads back through the Delta side of the full-or-delta union.
        Assert.Equal(edit, Assert.Single(delta!.Delta!.Edits));
    }

    [Fact]
    public async Task DocumentDiagnostic_answers_its_initial_report_and_streams_the_rest()
    {
        await using var connected = new Connected();
        var diagnostic = new Diagnostic { Range = Line, Message = "unused" };
        var related = new RelatedDocumentDiagnosticReport(new RelatedUnchangedDocumentDiagnosticReport { ResultId = "7" });
        // The first delegate supplies the initial report, which becomes the awaited result. The
        // second delegate pushes later partial values.
        connected.Server.ObserveDocumentDiagnostic(
            _ => Task.FromResult<RelatedDocumentDiagnosticReport?>(new RelatedFullDocumentDiagnosticReport { Items = new(diagnostic) }),
            (_, results) =>
            {
                // The partial maps another document's URI to a related report that holds its
                // Unchanged branch with ResultId "7".
                results.OnNext(new DocumentDiagnosticReportPartialResult { RelatedDocuments = { [new DocumentUri("file:///b.txt")] = related } });
                results.OnCompleted();
            }, null
        );
        await connected.Start();

        var (partials, report) = await Follow(connected.Client.RequestDocumentDiagnostic(new DocumentDiagnosticParams { TextDocument = Document }));

        // The single partial holds a single related document, and its Unchanged branch keeps
        // ResultId "7".
        Assert.Equal("7", Assert.Single(Assert.Single(partials).RelatedDocuments).Value.Unchanged!.ResultId);
        // The awaited report comes from the first delegate: a Full report holding the one
        // diagnostic.
        Assert.Equal(diagnostic, Assert.Single(report!.Full!.Items));
    }

    [Fact]
    public async Task WorkspaceDiagnostic_answers_its_initial_report_and_streams_the_rest()
    {
        await using var connected = new Connected();
        // A full report for a.txt, which the initial delegate returns.
        var first = new WorkspaceDocumentDiagnosticReport { Kind = "full", Uri = "file:///a.txt", Items = new() };
        // An unchanged report for b.txt with result id "3" and version 2, which is only pushed as
        // a partial value.
        var second = new WorkspaceDocumentDiagnosticReport { Kind = "unchanged", Uri = "file:///b.txt", ResultId = "3", Version = 2 };
        connected.Server.ObserveWorkspaceDiagnostic(
            _ => Task.FromResult(new WorkspaceDiagnosticReport { Items = new(first) }),
            (_, results) =>
            {
                results.OnNext(new WorkspaceDiagnosticReportPartialResult { Items = new(second) });
                results.OnCompleted();
            }, null
        );
        await connected.Start();

        var (partials, report) = await Follow(connected.Client.RequestWorkspaceDiagnostic(new WorkspaceDiagnosticParams()));

        // The pushed partial holds just the second report.
        Assert.Equal(second, Assert.Single(Assert.Single(partials).Items));
        // The awaited report holds only the initial item; the streamed second report is not added
        // to it.
        Assert.Equal(first.Uri, Assert.Single(report.Items).Uri);
    }

    [Fact]
    public async Task TypeHierarchySupertypes_streams_from_a_partial_handler_base()
    {
        await using var connected = new Connected();
        // The handler is built through a factory that resolves IProgressManager from the server's
        // services. If that service is missing, the factory throws instead of passing null to the
        // base class.
        connected.Server.AddHandler("typeHierarchy/supertypes", services => new Supertypes(services.GetService(typeof(IProgressManager)) as IProgressManager ?? throw new InvalidOperationException()));
        await connected.Start();

        var (partials, supertypes) = await Follow(connected.Client.RequestTypeHierarchySupertypes(new TypeHierarchySupertypesParams { Item = Type("Child") }));

        // Each OnNext pushed a one-item array, so there are two partial values of one item each,
        // in push order.
        Assert.Equal(["Parent", "Object"], partials.Select(partial => Assert.Single(partial!).Name));
        // The awaited result joins the two pushes in the same order.
        Assert.Equal(["Parent", "Object"], supertypes!.Select(supertype => supertype.Name));
    }

    private static TypeHierarchyItem Type(string name) => new() { Name = name, Kind = SymbolKind.Class, Uri = "file:///a.cs", Range = Line, SelectionRange = Line };

    /// <summary>
    /// A handler written as a subclass of the partial handler base rather than as a delegate.
    /// </summary>
    private class Supertypes : TypeHierarchySupertypesPartialHandlerBase
    {
        public Supertypes(IProgressManager progressManager) : base(progressManager)
        {
        }

        /// <summary>
        /// It ignores the request and the token, pushes two supertypes one at a time, then
        /// completes.
        /// </summary>
        protected override void Handle(TypeHierarchySupertypesParams request, IObserver<IEnumerable<TypeHierarchyItem>> results, CancellationToken cancellationToken)
        {
            results.OnNext([Type("Parent")]);
            results.OnNext([Type("Object")]);
            results.OnCompleted();
        }
    }

    [Fact]
    public async Task A_request_without_token_gets_what_the_observe_handler_pushed_in_one_answer()
    {
        await using var connected = new Connected();
        // Only the observer delegate is given here, with no registration options argument.
        connected.Server.ObserveTypeHierarchySupertypes(
            (_, results) =>
            {
                results.OnNext([Type("Parent")]);
                results.OnNext([Type("Object")]);
                results.OnCompleted();
            }
        );
        await connected.Start();

        // SendRequest returns the response directly rather than a progress observable, so the test
        // sees only the final answer.
        var supertypes = await connected.Client.SendRequest(new TypeHierarchySupertypesParams { Item = Type("Child") });

        // Both pushed items arrive in that answer, in push order.
        Assert.Equal(["Parent", "Object"], supertypes!.Select(supertype => supertype.Name));
    }
}
