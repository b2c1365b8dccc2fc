using System.Threading;
using System.Threading.Tasks;
using MediatR;

namespace OmniSharp.Extensions.JsonRpc;

/// <summary>
/// Sends to the other end of the connection; the method comes from the params type's
/// <see cref="MethodAttribute"/>.
/// </summary>
public interface IResponseRouter
{
    void SendNotification(IRequest notification);

    Task<TResponse> SendRequest<TResponse>(IRequest<TResponse> request, CancellationToken cancellationToken = default);
}
