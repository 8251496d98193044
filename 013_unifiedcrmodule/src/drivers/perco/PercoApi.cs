/*
 * Sends commands to a Perco reader over a serial port and returns each parsed reply. Each public
 * query builds a request frame, and sendData writes it, polls until bytes arrive, reads one chunk
 * into a shared buffer and hands that slice to the request's parser. Connect must open the port
 * before any query, and Dispose closes it. All queries share the one port and receive buffer.
 */
using System.IO.Ports;
using Microsoft.Extensions.Logging;
using unifiedcr.module.drivers.perco.models;

namespace unifiedcr.module.drivers.perco;

public class PercoApi(string port, ILogger logger): IPercoApi, IDisposable
{
    private readonly ILogger _logger = logger;
    /// <summary>
    /// sendData reuses ReadTimeout as its 500 ms polling interval.
    /// </summary>
    private readonly SerialPort _port = new(port, 65535){ReadTimeout = 500 };
    /// <summary>
    /// Receive buffer for every reply; the parser gets a slice of it, which is valid only until the
    /// next read.
    /// </summary>
    private readonly Memory<byte> _memory = new (new byte[512]) ;
    
    public string[] GetPorts() => SerialPort.GetPortNames();

    public void Connect()
    {
        _port.Open();
    }


    public void Dispose()
    {
        _port.Close();
    }

    public async ValueTask<VersionResponse> GetVersion(CancellationToken token)
    {
        var request = new VersionRequest();
        var data = await sendData(request.GetData(), request.GetResponse, token);

        return data;
    }

    public async ValueTask<UidResponse> GetUid(CancellationToken token)
    {
        var request = new UidRequest();
        var data = await sendData(request.GetData(), request.GetResponse, token);

        return data;
    }

    public async ValueTask<CardInfoResponse> GetCardInfo(CancellationToken token)
    {
        var request = new CardInfoRequest();
        var data = await sendData(request.GetData(), request.GetResponse, token);

        return data;
    }

    private async ValueTask<T> sendData<T>(Memory<byte> data, Func<Memory<byte>,T> getResponse, CancellationToken token)
    {
        // The exchange ends when the caller cancels or after 15 seconds, whichever comes first.
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(token);
        cts.CancelAfter(TimeSpan.FromSeconds(15));
        
        // Logs bytes as unpadded hex, e.g. 0x05 0x0A gives " 5 A".
        _logger.LogInformation("Perco send data: {0}", data.ToArray().Aggregate("", (x,y)=> x+" "+y.ToString("X")));
        await _port.BaseStream.WriteAsync(data, cts.Token);
        // Polls until the port reports received bytes; cancellation makes the delay throw and ends
        // the loop.
        var waitAnswer = Task.Run(async () =>
        {
            while(_port.BytesToRead == 0)
                await Task.Delay(_port.ReadTimeout, cts.Token);
            return _port.BytesToRead;
        });
        
        // Task.Delay(-1) finishes only when cts is cancelled, and is a plain Task, so if it wins
        // the pattern fails and the timeout is thrown.
        if(await Task.WhenAny(waitAnswer, Task.Delay(-1, cts.Token)) is not Task<int> read)
            throw new TimeoutException("Has no answer");

        // Takes whatever has arrived in one read, at most 512 bytes.
        var bytesToRead = await _port.BaseStream.ReadAsync(_memory,cts.Token);
        var dataResult = _memory[..bytesToRead];
        _logger.LogInformation("Perco receive data: {0}", dataResult.ToArray().Aggregate("", (x,y)=> x+" "+y.ToString("X")));
        
        return getResponse(dataResult);
    }
}
