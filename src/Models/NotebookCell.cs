/*
 * A notebook cell: its kind and the uri of its document.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record NotebookCell
{
    public NotebookCellKind Kind { get; init; }

    public DocumentUri Document { get; init; } = null!;
}
