/*
 * Identifies a notebook document by its uri alone.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record NotebookDocumentIdentifier
{
    public DocumentUri Uri { get; init; } = null!;
}
