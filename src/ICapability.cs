namespace OmniSharp.Extensions.LanguageServer.Protocol;

/// <summary>
/// A handler that is given the client's <typeparamref name="TCapability"/> once it is known.
/// </summary>
public interface ICapability<in TCapability>
{
    void SetCapability(TCapability capability);
}
