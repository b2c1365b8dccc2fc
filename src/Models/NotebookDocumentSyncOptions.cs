/*
 * Notebook sync options that list notebook selectors, empty by default.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record NotebookDocumentSyncOptions
{
    public Container<NotebookSelector> NotebookSelector { get; init; } = new();
}
