/*
 * Each test adds one handler instance under a request method and its resolve method. It then sends
 * the request and resolves the single item that comes back. Reference is the typed data on that
 * item. ReferenceLenses streams lenses through the progress manager, and ReferenceCompletions
 * answers with a completion list. Each resolve builds its text from the Reference fields, so the
 * expected strings show the data came back typed.
 */
using OmniSharp.Extensions.JsonRpc;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Document;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Progress;
using Xunit;
using Range = OmniSharp.Extensions.LanguageServer.Protocol.Models.Range;

namespace LanguageProtocol.Tests;

/// <summary>
/// One handler instance serves a request and its resolve, and the typed data it put
/// on an item comes back typed on resolve.
/// </summary>
public class HandlerBaseTests
{
    private static readonly TextDocumentIdentifier Document = new() { Uri = "file:///a.txt" };
    private static readonly Range Line = new() { Start = new Position { Line = 3 }, End = new Position { Line = 3, Character = 8 } };

    public record Reference(string Name, int Count) : IHandlerIdentity;

    [Fact]
    public async Task CodeLenses_stream_and_resolve_with_their_typed_data()
    {
        await using var connected = new Connected();
        var lenses = new ReferenceLenses(connected.Server.ProgressManager);
        // The same instance answers both methods, so resolve runs on the handler that produced the
        // lens.
        connected.Server.AddHandler("textDocument/codeLens", lenses).AddHandler("codeLens/resolve", lenses);
        await connected.Start();

        // CodeLensContainer.From is passed as the factory that shapes the monitored result.
        var request = connected.Client.ProgressManager.MonitorUntil(new CodeLensParams { TextDocument = Document }, CodeLensContainer.From);
        // Exactly one lens is expected, the one Handle sends.
        var lens = Assert.Single(( await request )!);
        // The lens goes back as a resolve request, and its Data must arrive as a Reference.
        var resolved = await connected.Client.SendRequest(lens);

        // Main and 2 from the data make up the title.
        Assert.Equal("Main: 2 references", resolved.Command!.Title);
    }

    private class ReferenceLenses : CodeLensPartialHandlerBase<Reference>
    {
        public ReferenceLenses(IProgressManager progressManager) : base(progressManager)
        {
        }

        /// <summary>
        /// Sends one batch of one lens, then completes, which ends the stream.
        /// </summary>
        protected override void Handle(CodeLensParams request, IObserver<IEnumerable<CodeLens<Reference>>> results, CancellationToken cancellationToken)
        {
            results.OnNext([new CodeLens<Reference> { Range = Line, Data = new Reference("Main", 2) }]);
            results.OnCompleted();
        }

        /// <summary>
        /// The with expression copies the lens and adds only the command; Data is read back as
        /// Reference.
        /// </summary>
        protected override Task<CodeLens<Reference>> HandleResolve(CodeLens<Reference> request, CancellationToken cancellationToken) =>
            Task.FromResult(request with { Command = new Command { Title = $"{request.Data!.Name}: {request.Data.Count} references", Name = "references" } });

        /// <summary>
        /// ResolveProvider true lets the client send resolve requests for these lenses.
        /// </summary>
        protected override CodeLensRegistrationOptions CreateRegistrationOptions(CodeLensCapability capability, ClientCapabilities clientCapabilities) =>
            new() { ResolveProvider = true };
    }

    [Fact]
    public async Task Completions_answer_and_resolve_with_their_typed_data()
    {
        await using var connected = new Connected();
        var completions = new ReferenceCompletions();
        // As with the lenses, one instance answers both completion and its resolve.
        connected.Server.AddHandler("textDocument/completion", completions).AddHandler("completionItem/resolve", completions);
        await connected.Start();

        var list = await connected.Client.SendRequest(new CompletionParams { TextDocument = Document, Position = Line.Start });
        // The single item goes back as a resolve request carrying its Reference data.
        var resolved = await connected.Client.SendRequest(Assert.Single(list.Items));

        // Main and 2 from the data make up the detail.
        Assert.Equal("Main (2 references)", resolved.Detail);
    }

    private class ReferenceCompletions : CompletionHandlerBase<Reference>
    {
        /// <summary>
        /// Answers with one item carrying Reference("Main", 2).
        /// </summary>
        protected override Task<CompletionList<Reference>> HandleParams(CompletionParams request, CancellationToken cancellationToken) =>
            Task.FromResult(new CompletionList<Reference> { Items = new(new CompletionItem<Reference> { Label = "Main", Data = new Reference("Main", 2) }) });

        /// <summary>
        /// Adds only the detail, built from the Data read back as Reference.
        /// </summary>
        protected override Task<CompletionItem<Reference>> HandleResolve(CompletionItem<Reference> request, CancellationToken cancellationToken) =>
            Task.FromResult(request with { Detail = $"{request.Data!.Name} ({request.Data.Count} references)" });

        protected override CompletionRegistrationOptions CreateRegistrationOptions(CompletionCapability capability, ClientCapabilities clientCapabilities) =>
            new() { ResolveProvider = true };
    }
}
