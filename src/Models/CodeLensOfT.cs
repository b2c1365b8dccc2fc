using OmniSharp.Extensions.LanguageServer.Protocol.Serialization;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// A code lens whose data is a <typeparamref name="T"/>; it travels as a <see cref="CodeLens"/>.
/// </summary>
public record CodeLens<T>
{
    public Range Range { get; init; } = null!;

    public Command? Command { get; init; }

    public T? Data { get; init; }

    public static implicit operator CodeLens(CodeLens<T> lens) => CodeLens.From(lens);

    public static explicit operator CodeLens<T>(CodeLens lens) => new()
    {
        Range = lens.Range,
        Command = lens.Command,
        Data = lens.Data is null ? default : lens.Data.ToObject<T>(Serializer.Instance)
    };
}
