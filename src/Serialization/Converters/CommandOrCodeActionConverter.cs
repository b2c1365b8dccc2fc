/*
 * Supplies the two hooks UnionConverter calls for the command-or-code-action union: Held picks the
 * inner object to write, and Read picks the type to build.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

public class CommandOrCodeActionConverter : UnionConverter<CommandOrCodeAction>
{
    protected override object? Held(CommandOrCodeAction value) => value.IsCommand ? value.Command : value.CodeAction;

    /// <summary>
    /// A string "command" field marks a bare Command. A CodeAction's command field is an object, so
    /// anything else, including no command field, is read as a CodeAction.
    /// </summary>
    protected override CommandOrCodeAction Read(JToken token, JsonSerializer serializer) =>
        token["command"]?.Type == JTokenType.String
            ? new CommandOrCodeAction(token.ToObject<Command>(serializer)!)
            : new CommandOrCodeAction(token.ToObject<CodeAction>(serializer)!);
}
