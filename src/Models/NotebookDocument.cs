/*
 * A notebook with a uri, a notebook type, a version and cells; Cells defaults to an empty
 * container.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record NotebookDocument
{
    public DocumentUri Uri { get; init; } = null!;

    public string NotebookType { get; init; } = null!;

    public int Version { get; init; }

    public Container<NotebookCell> Cells { get; init; } = new();
}
