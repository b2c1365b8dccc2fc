/*
 * Each test puts one notebook notification handler on the server, and that handler completes a
 * TaskCompletionSource with its params. The test starts the pair and sends the matching
 * notification from the client. It then waits up to Connected.Timeout for the params to arrive.
 * The asserts compare the received params with what was sent, so each field must survive the trip
 * through JSON.
 */
using OmniSharp.Extensions.LanguageServer.Protocol.Document;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using Xunit;

namespace LanguageProtocol.Tests;

/// <summary>
/// The client's notebook notifications reach the server's handlers.
/// </summary>
public class NotebookDocumentSyncTests
{
    /// <summary>
    /// Shared identifier: save and close send it whole, and open and change reuse its uri.
    /// </summary>
    private static readonly NotebookDocumentIdentifier Notebook = new() { Uri = "file:///book.ipynb" };

    [Fact]
    public async Task DidOpen_reaches_the_server_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<DidOpenNotebookDocumentParams>();
        // received.SetResult serves directly as the handler, so the first notification completes
        // the source.
        connected.Server.OnDidOpenNotebookDocument(received.SetResult, null);
        await connected.Start();

        // The cell's Document and the cell text document share one uri, linking the cell to its
        // text.
        connected.Client.DidOpenNotebookDocument(new DidOpenNotebookDocumentParams
        {
            NotebookDocument = new NotebookDocument
            {
                Uri = Notebook.Uri, NotebookType = "jupyter-notebook", Version = 1,
                Cells = new(new NotebookCell { Kind = NotebookCellKind.Code, Document = "file:///book.ipynb#cell1" })
            },
            CellTextDocuments = new(new TextDocumentItem { Uri = "file:///book.ipynb#cell1", LanguageId = "python", Version = 1, Text = "x = 1" })
        });

        // Fails after Connected.Timeout if the notification never reaches the handler.
        var opened = await received.Task.WaitAsync(Connected.Timeout);
        Assert.Equal("jupyter-notebook", opened.NotebookDocument.NotebookType);
        // The received cell is a new object, so this passes only if NotebookCell compares by its
        // fields.
        Assert.Equal(new NotebookCell { Kind = NotebookCellKind.Code, Document = "file:///book.ipynb#cell1" }, Assert.Single(opened.NotebookDocument.Cells));
        // The cell text must arrive as it was sent.
        Assert.Equal("x = 1", Assert.Single(opened.CellTextDocuments).Text);
    }

    [Fact]
    public async Task DidChange_reaches_the_server_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<DidChangeNotebookDocumentParams>();
        // Same pattern as open: the source completes on the first didChange.
        connected.Server.OnDidChangeNotebookDocument(received.SetResult, null);
        await connected.Start();

        // Only metadata changes here; the other parts of the change event are left unset.
        connected.Client.DidChangeNotebookDocument(new DidChangeNotebookDocumentParams
        {
            NotebookDocument = new VersionedNotebookDocumentIdentifier { Uri = Notebook.Uri, Version = 2 },
            Change = new NotebookDocumentChangeEvent { Metadata = new() { ["trusted"] = true } }
        });

        var changed = await received.Task.WaitAsync(Connected.Timeout);
        // Version 2 shows the versioned identifier arrived intact.
        Assert.Equal(2, changed.NotebookDocument.Version);
        // The trusted flag must come back true.
        Assert.True((bool) changed.Change.Metadata!["trusted"]!);
    }

    [Fact]
    public async Task DidSave_reaches_the_server_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<DidSaveNotebookDocumentParams>();
        // Same pattern for didSave.
        connected.Server.OnDidSaveNotebookDocument(received.SetResult, null);
        await connected.Start();

        connected.Client.DidSaveNotebookDocument(new DidSaveNotebookDocumentParams { NotebookDocument = Notebook });

        // The identifier must compare equal to the shared one after the trip.
        Assert.Equal(Notebook, ( await received.Task.WaitAsync(Connected.Timeout) ).NotebookDocument);
    }

    [Fact]
    public async Task DidClose_reaches_the_server_handler()
    {
        await using var connected = new Connected();
        var received = new TaskCompletionSource<DidCloseNotebookDocumentParams>();
        // Same pattern for didClose.
        connected.Server.OnDidCloseNotebookDocument(received.SetResult, null);
        await connected.Start();

        // The close carries the notebook and the uri of its one cell document.
        connected.Client.DidCloseNotebookDocument(new DidCloseNotebookDocumentParams
        {
            NotebookDocument = Notebook, CellTextDocuments = new(new TextDocumentIdentifier { Uri = "file:///book.ipynb#cell1" })
        });

        var closed = await received.Task.WaitAsync(Connected.Timeout);
        Assert.Equal(Notebook, closed.NotebookDocument);
        // The cell identifier must arrive equal to the one sent, as the single entry.
        Assert.Equal(new TextDocumentIdentifier { Uri = "file:///book.ipynb#cell1" }, Assert.Single(closed.CellTextDocuments));
    }
}
