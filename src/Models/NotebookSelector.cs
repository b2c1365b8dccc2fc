/*
 * Notebook selector that holds one optional Notebook string.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record NotebookSelector
{
    public string? Notebook { get; init; }
}
