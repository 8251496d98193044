/*
 * Keeps WebSockets keyed by app token and sends JSON-serialized requests, each with a new GUID,
 * over them. Subscribe registers a socket, sends an initial "Duty" message through SendData, then
 * holds the call open until cancellation or failure removes the entry. SendData writes to
 * whichever entry the shared concurrent dictionary enumerates first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using unifiedcr.module.model;

namespace unifiedcr.module.drivers;

/// <summary>
///      Messenger impl
/// </summary>
public sealed class Messenger : IMessenger
{
    private readonly ConcurrentDictionary<string, WebSocket> _socketContainer;
    private readonly ILogger _logger;

    public Messenger(ILogger<IMessenger> logger)
    {
        _socketContainer = new ConcurrentDictionary<string, WebSocket>();
        _logger          = logger;
    }

    /// <summary>
    /// Data provider thread
    /// </summary>
    /// <param name="data"></param>
    /// <param name="token"></param>
    /// <typeparam name="T"></typeparam>
    public async ValueTask SendData<T>(T data, CancellationToken token)
    {
        // An empty dictionary yields a default pair whose socket is null, so with no subscribers
        // nothing is sent.
        var (_, socket) = _socketContainer.FirstOrDefault();
        if (socket == null)
            return;   
        var request = new WebRequest<T>
        {
            Model = data,
            RequestId = Guid.NewGuid()
        };
        var message = JsonSerializer.Serialize(request);
        await socket.SendAsync(Encoding.UTF8.GetBytes(message),
            WebSocketMessageType.Text, true, token);
    }
    /// <summary>
    /// Subscribe for events provider
    /// </summary>
    /// <param name="appToken"></param>
    /// <param name="ws"></param>
    /// <param name="token"></param>
    /// <returns></returns>
    public async ValueTask Subscribe(string appToken, WebSocket ws, CancellationToken token)
    {
        _logger.LogDebug("Client subscribed {appToken}", appToken);
        // The indexer replaces any earlier socket stored under the same token.
        _socketContainer[appToken] = ws;
        
        try
        {
            await SendData("Duty", token);
            // Waits until the token is cancelled; the cancellation exception then reaches the
            // catch.
            await Task.Delay(Timeout.Infinite, token);
        }
        catch (Exception)
        {
            // Removes the entry only while it still holds this socket, so a newer socket stored
            // under the same token stays.
            _socketContainer.TryRemove(new KeyValuePair<string, WebSocket>(appToken, ws));
        }
    }
}
