/*
 * One edit to token data: at Start, remove DeleteCount integers and insert Data if given.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record SemanticTokensEdit
{
    public int Start { get; init; }

    public int DeleteCount { get; init; }

    public int[]? Data { get; init; }
}
