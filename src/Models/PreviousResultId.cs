/*
 * Pairs a document uri with a previous result id string.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record PreviousResultId
{
    public DocumentUri Uri { get; init; } = null!;

    public string Value { get; init; } = null!;
}
