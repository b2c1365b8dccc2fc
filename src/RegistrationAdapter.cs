namespace OmniSharp.Extensions.LanguageServer.Protocol;

public static class RegistrationAdapter<TCapability>
{
    /// <summary>
    /// A handler registered without an options delegate registers with default options.
    /// </summary>
    public static RegistrationOptionsDelegate<TOptions, TCapability> Adapt<TOptions>(RegistrationOptionsDelegate<TOptions, TCapability>? registrationOptions)
        where TOptions : class, new() => registrationOptions ?? ( (_, _) => new TOptions() );
}
