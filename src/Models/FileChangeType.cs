/*
 * Kinds of file change, numbered from 1, so a default value of 0 matches no member.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public enum FileChangeType
{
    Created = 1,
    Changed = 2,
    Deleted = 3
}
