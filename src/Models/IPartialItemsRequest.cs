using MediatR;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

/// <summary>
/// A request whose partial results are batches of <typeparamref name="TItem"/>, and whose response
/// is built from all of them.
/// </summary>
public interface IPartialItemsRequest<TResponse, TItem> : IRequest<TResponse>, IPartialResultParams
{
}
