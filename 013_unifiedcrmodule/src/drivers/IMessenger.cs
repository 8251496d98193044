/*
 * Contract for pushing data of any type and for attaching a WebSocket under an app token.
 */
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace unifiedcr.module.drivers;

public interface IMessenger
{
    ValueTask SendData<T>(T data, CancellationToken token);

    ValueTask Subscribe(string appToken, WebSocket ws, CancellationToken token);
}
