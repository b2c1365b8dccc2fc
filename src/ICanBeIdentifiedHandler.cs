using System;

namespace OmniSharp.Extensions.LanguageServer.Protocol;

/// <summary>
/// A handler with an id of its own, which its registration carries.
/// </summary>
public interface ICanBeIdentifiedHandler
{
    Guid Id { get; }
}
