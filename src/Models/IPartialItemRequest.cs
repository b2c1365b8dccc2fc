using MediatR;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// A request whose partial results are single <typeparamref name="TItem"/> values.
/// </summary>
public interface IPartialItemRequest<TResponse, TItem> : IRequest<TResponse>, IPartialResultParams
{
}
