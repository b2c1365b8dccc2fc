/*
 * Cell kinds numbered from 1, so a default value of 0 matches neither member.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public enum NotebookCellKind
{
    Markup = 1,
    Code = 2
}
