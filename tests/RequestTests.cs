/*
 * Each test registers one server handler, either as a delegate or as a handler-base subclass added
 * by method name. It starts the connection, sends one client request, and checks that the answer
 * came from that handler's logic. The delegates build their answer from fields of the request, so
 * the assertions show that the request's data reached the server. The executeCommand tests check
 * routing when two handlers share the method and when only one is registered.
 */
using MediatR;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.LanguageServer.Protocol.Client.Capabilities;
using OmniSharp.Extensions.LanguageServer.Protocol.Document;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Workspace;
using Xunit;
using Range = OmniSharp.Extensions.LanguageServer.Protocol.Models.Range;

namespace LanguageProtocol.Tests;

/// <summary>
/// The client's requests are answered by the server's handlers.
/// </summary>
public class RequestTests
{
    private static readonly TextDocumentIdentifier Document = new() { Uri = "file:///a.txt" };
    private static readonly Position Start = new() { Line = 0, Character = 0 };
    private static readonly Range Word = new() { Start = Start, End = new Position { Line = 0, Character = 5 } };

    [Fact]
    public async Task ColorPresentation_is_answered()
    {
        await using var connected = new Connected();
        // The label is built from the request's red component. Red = 1 gives "rgb(1)", which shows
        // that the color made the trip.
        connected.Server.OnColorPresentation(
            request => Task.FromResult(Container<ColorPresentation>.From(new ColorPresentation { Label = $"rgb({request.Color.Red})" }))
        );
        await connected.Start();

        var presentations = await connected.Client.RequestColorPresentation(
            new ColorPresentationParams { TextDocument = Document, Range = Word, Color = new Color { Red = 1, Alpha = 1 } }
        );

        Assert.Equal("rgb(1)", Assert.Single(presentations!).Label);
    }

    [Fact]
    public async Task OnTypeFormatting_is_answered()
    {
        await using var connected = new Connected();
        // The edit's text echoes the typed character, so ";" sent with the request comes back as
        // the NewText.
        connected.Server.OnDocumentOnTypeFormatting(request => Task.FromResult(new TextEditContainer(new TextEdit { Range = Word, NewText = request.Ch })), null!);
        await connected.Start();

        var edits = await connected.Client.RequestDocumentOnTypeFormatting(
            new DocumentOnTypeFormattingParams { TextDocument = Document, Position = Start, Ch = ";", Options = new FormattingOptions { TabSize = 4 } }
        );

        // The expected edit is compared by value against the single edit returned.
        Assert.Equal(new TextEdit { Range = Word, NewText = ";" }, Assert.Single(edits));
    }

    [Fact]
    public async Task RangeFormatting_is_answered()
    {
        await using var connected = new Connected();
        // The returned edit reuses the request's range, so the range must arrive unchanged.
        connected.Server.OnDocumentRangeFormatting(request => Task.FromResult(new TextEditContainer(new TextEdit { Range = request.Range, NewText = "hello" })), null!);
        await connected.Start();

        var edits = await connected.Client.RequestDocumentRangeFormatting(
            new DocumentRangeFormattingParams { TextDocument = Document, Range = Word, Options = new FormattingOptions { InsertSpaces = true } }
        );

        Assert.Equal(new TextEdit { Range = Word, NewText = "hello" }, Assert.Single(edits));
    }

    [Fact]
    public async Task SignatureHelp_is_answered()
    {
        await using var connected = new Connected();
        connected.Server.OnSignatureHelp(_ => Task.FromResult<SignatureHelp?>(new SignatureHelp { Signatures = new(new SignatureInformation { Label = "f(x)" }) }), null);
        await connected.Start();

        var help = await connected.Client.RequestSignatureHelp(new SignatureHelpParams { TextDocument = Document, Position = Start });

        Assert.Equal("f(x)", Assert.Single(help!.Signatures).Label);
    }

    [Fact]
    public async Task DocumentLink_is_resolved()
    {
        await using var connected = new Connected();
        connected.Server.OnDocumentLinkResolve((link, _, _) => Task.FromResult(link with { Target = $"file:///{link.Data}" }));
        await connected.Start();

        var link = await connected.Client.ResolveDocumentLink(new DocumentLink { Range = Word, Data = "b.txt" });

        Assert.Equal(new DocumentUri("file:///b.txt"), link.Target);
    }

    [Fact]
    public async Task CodeAction_is_resolved_by_a_handler_base()
    {
        await using var connected = new Connected();
        // The handler instance is added under the method name that the base class answers.
        connected.Server.AddHandler("codeAction/resolve", new AddsEdit());
        await connected.Start();

        var action = await connected.Client.ResolveCodeAction(new CodeAction { Title = "Fix", Data = "file:///a.txt" });

        Assert.Equal(new DocumentUri("file:///a.txt"), Assert.Single(action.Edit!.Changes!).Key);
    }

    /// <summary>
    /// A resolve handler that attaches an edit keyed by the URI carried in the action's Data.
    /// </summary>
    private class AddsEdit : CodeActionResolveHandlerBase
    {
        /// <summary>
        /// The edit map has one entry: the request's Data read as a string, mapped to one edit that
        /// empties Word.
        /// </summary>
        public override Task<CodeAction> Handle(CodeAction request, CancellationToken cancellationToken) =>
            Task.FromResult(
                request with
                {
                    Edit = new WorkspaceEdit
                    {
                        Changes = new Dictionary<DocumentUri, TextEditContainer> { [(string) request.Data!] = new(new TextEdit { Range = Word, NewText = "" }) }
                    }
                }
            );
    }

    [Fact]
    public async Task ExecuteCommand_reaches_the_handler_whose_options_list_the_command()
    {
        await using var connected = new Connected();
        var first = new TaskCompletionSource<ExecuteCommandParams>();
        // The first handler records its request. Its options delegate lists only the command
        // "first".
        connected.Server.OnExecuteCommand(
            request =>
            {
                first.SetResult(request);
                return Task.CompletedTask;
            },
            (_, _) => new ExecuteCommandRegistrationOptions { Commands = new("first") }
        );
        // A second executeCommand handler whose options list only "count". Which handler runs is
        // chosen by the command name.
        connected.Server.AddHandler("workspace/executeCommand", new Counts());
        await connected.Start();

        // This goes to the handler that lists "first".
        await connected.Client.ExecuteCommand(new ExecuteCommandParams { Command = "first", Arguments = new JArray(1) });
        // The generic params expect an int result. Counts answers with the number of arguments, so
        // three arguments give 3.
        var counted = await connected.Client.SendRequest(new ExecuteCommandParams<int> { Command = "count", Arguments = new JArray(1, 2, 3) });

        // The first handler's request is awaited with a timeout, then its command name is checked.
        Assert.Equal("first", ( await first.Task.WaitAsync(Connected.Timeout) ).Command);
        Assert.Equal(3, counted);
    }

    [Fact]
    public async Task ExecuteCommand_with_one_handler_reaches_it_whatever_its_options()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<ExecuteCommandParams>();
        // With this lone handler the options delegate is null, so no command list is given.
        connected.Server.OnExecuteCommand(
            request =>
            {
                received.SetResult(request);
                return Task.CompletedTask;
            }, null!
        );
        await connected.Start();

        // "unlisted" is named in no options, yet it still reaches the only handler.
        await connected.Client.ExecuteCommand(new ExecuteCommandParams { Command = "unlisted" });

        Assert.Equal("unlisted", ( await received.Task.WaitAsync(Connected.Timeout) ).Command);
    }

    /// <summary>
    /// An executeCommand handler whose result is the argument count and whose options advertise
    /// "count".
    /// </summary>
    private class Counts : ExecuteCommandHandlerBase<int>
    {
        public override Task<int> Handle(ExecuteCommandParams<int> request, CancellationToken cancellationToken) => Task.FromResult(request.Arguments!.Count);

        protected override ExecuteCommandRegistrationOptions CreateRegistrationOptions(ExecuteCommandCapability capability, ClientCapabilities clientCapabilities) =>
            new() { Commands = new("count") };
    }

    [Fact]
    public async Task WillCreateFiles_is_answered()
    {
        await using var connected = new Connected();
        // The map is keyed by each created file's URI. ToDictionary would throw if two files
        // shared one URI.
        connected.Server.OnWillCreateFile(
            request => Task.FromResult(
                new WorkspaceEdit { Changes = request.Files.ToDictionary(file => new DocumentUri(file.Uri), _ => new TextEditContainer(new TextEdit { Range = Word, NewText = "header" })) }
            ),
            null
        );
        await connected.Start();

        var edit = await connected.Client.RequestWillCreateFile(new WillCreateFileParams { Files = new(new FileCreate { Uri = "file:///new.txt" }) });

        // Deconstructs the single change entry into its URI and its edits.
        var (uri, edits) = Assert.Single(edit.Changes!);
        Assert.Equal(new DocumentUri("file:///new.txt"), uri);
        Assert.Equal("header", Assert.Single(edits).NewText);
    }

    [Fact]
    public async Task WillRenameFiles_is_answered()
    {
        await using var connected = new Connected();
        // Each renamed file maps its new URI to an empty edit list, so the test checks only the
        // key.
        connected.Server.OnWillRenameFile(
            request => Task.FromResult<WorkspaceEdit?>(
                new WorkspaceEdit { Changes = request.Files.ToDictionary(file => new DocumentUri(file.NewUri), _ => new TextEditContainer()) }
            ),
            null!
        );
        await connected.Start();

        var edit = await connected.Client.RequestWillRenameFile(
            new WillRenameFileParams { Files = new(new FileRename { OldUri = "file:///a.txt", NewUri = "file:///b.txt" }) }
        );

        Assert.Equal(new DocumentUri("file:///b.txt"), Assert.Single(edit!.Changes!).Key);
    }
}
