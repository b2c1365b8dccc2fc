/*
 * Holds either a Command or a CodeAction, and the constructor that is called decides which one is
 * set. IsCommand and IsCodeAction test which side is non-null, implicit conversions accept either
 * kind, and a custom converter handles the JSON.
 */
using Newtonsoft.Json;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

[JsonConverter(typeof(CommandOrCodeActionConverter))]
public record CommandOrCodeAction
{
    public CommandOrCodeAction(Command value) => Command = value;

    public CommandOrCodeAction(CodeAction value) => CodeAction = value;

    public Command? Command { get; }

    public bool IsCommand => Command is not null;

    public CodeAction? CodeAction { get; }

    public bool IsCodeAction => CodeAction is not null;

    public static implicit operator CommandOrCodeAction(Command value) => new(value);

    public static implicit operator CommandOrCodeAction(CodeAction value) => new(value);
}
