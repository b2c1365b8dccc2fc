/*
 * Names the language server; it adds nothing beyond IWorkspaceLanguageServer.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Server;

public interface ILanguageServer : IWorkspaceLanguageServer
{
}
