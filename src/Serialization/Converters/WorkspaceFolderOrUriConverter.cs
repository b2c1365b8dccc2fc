/*
 * Converts the workspace-folder-or-uri union through UnionConverter. Writing emits the folder or
 * uri it holds. Reading turns a JSON string into a DocumentUri and any other token into a
 * WorkspaceFolder.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

public class WorkspaceFolderOrUriConverter : UnionConverter<WorkspaceFolderOrUri>
{
    protected override object? Held(WorkspaceFolderOrUri value) => value.HasWorkspaceFolder ? value.WorkspaceFolder : value.Uri;

    protected override WorkspaceFolderOrUri Read(JToken token, JsonSerializer serializer) =>
        token.Type == JTokenType.String
            ? new WorkspaceFolderOrUri(new DocumentUri((string) token!))
            : new WorkspaceFolderOrUri(token.ToObject<WorkspaceFolder>(serializer)!);
}
