/*
 * Every handler below is registered before the server starts, and the only state they share is one
 * concurrent dictionary from document URI to its latest full text. Open, change and close
 * notifications write to it. A symbol request reads it and builds a flat list of heading symbols.
 */
using System.Collections.Concurrent;
using OmniSharp.Extensions.LanguageServer.Protocol.Document;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Server;
using Range = OmniSharp.Extensions.LanguageServer.Protocol.Models.Range;

// A language server for markdown outlines, on stdin and stdout as an editor starts it: it keeps
// the text of each open document and answers textDocument/documentSymbol with its headings.
var documents = new ConcurrentDictionary<DocumentUri, string>();
var server = new LanguageServer(Console.OpenStandardInput(), Console.OpenStandardOutput());

// Opening a URI that is already stored overwrites its entry with the new text.
server.OnDidOpenTextDocument(request => documents[request.TextDocument.Uri] = request.TextDocument.Text, (_, _) => new TextDocumentOpenRegistrationOptions());
// With Full sync, each change carries the whole document, so the last change's text replaces what
// was stored; an empty change list makes Last throw.
server.OnDidChangeTextDocument(
    request => documents[request.TextDocument.Uri] = request.ContentChanges.Last().Text,
    (_, _) => new TextDocumentChangeRegistrationOptions { SyncKind = TextDocumentSyncKind.Full }
);
// Closing a URI that was never opened removes nothing and throws nothing.
server.OnDidCloseTextDocument(request => documents.TryRemove(request.TextDocument.Uri, out _), (_, _) => new TextDocumentCloseRegistrationOptions());
// An unknown URI falls back to the empty string, which splits into one empty line and so yields an
// empty symbol list.
server.OnDocumentSymbol(request => Task.FromResult(Headings(documents.GetValueOrDefault(request.TextDocument.Uri, ""))), null);

await server.Start();

static SymbolInformationOrDocumentSymbolContainer Headings(string text) =>
    new(
        text.Split('\n')
            .Select((line, number) => (line: line.TrimEnd('\r'), number))
            .Where(heading => heading.line.StartsWith('#'))
            .Select(
                heading =>
                {
                    // The range runs from column 0 to the end of the trimmed line, so "## Usage"
                    // ends at Character 8; the same range is also the selection range.
                    var range = new Range { Start = new Position { Line = heading.number }, End = new Position { Line = heading.number, Character = heading.line.Length } };
                    return (SymbolInformationOrDocumentSymbol) new DocumentSymbol
                    {
                        // All leading '#' and the surrounding spaces are removed, so "##  Usage "
                        // becomes "Usage". Heading levels are not nested, and every heading gets
                        // Kind String.
                        Name = heading.line.TrimStart('#').Trim(), Kind = SymbolKind.String, Range = range, SelectionRange = range
                    };
                }
            )
    );
