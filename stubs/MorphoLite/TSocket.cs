// Stands in for the old synchronous Thrift C# library's TSocket and TTransport.Open, which the driver was written
// against. The served ApacheThrift runtime has only TSocketTransport, which connects in its constructor and cannot be
// opened again after Close; this TSocket makes a fresh runtime socket on each Open and hands it all the I/O.
using System.Threading;
using System.Threading.Tasks;
using Thrift.Transport.Client;

namespace Thrift.Transport
{
    public class TSocket : TTransport
    {
        readonly string _host;
        readonly int _port, _timeout;
        TSocketTransport _s;

        public TSocket(string host, int port, int timeout) { _host = host; _port = port; _timeout = timeout; }

        public override TConfiguration Configuration { get; } = new TConfiguration();
        public override bool IsOpen { get { return _s != null && _s.IsOpen; } }
        public override Task OpenAsync(CancellationToken ct) { Close(); _s = new TSocketTransport(_host, _port, Configuration, _timeout); return Task.CompletedTask; }
        public override void Close() { if (_s != null) _s.Close(); _s = null; }
        public override void UpdateKnownMessageSize(long size) { _s.UpdateKnownMessageSize(size); }
        public override void CheckReadBytesAvailable(long n) { _s.CheckReadBytesAvailable(n); }
        public override void ResetMessageSizeAndConsumedBytes(long size = -1) { _s.ResetMessageSizeAndConsumedBytes(size); }
        public override ValueTask<int> ReadAsync(byte[] b, int o, int n, CancellationToken ct) { return _s.ReadAsync(b, o, n, ct); }
        public override Task WriteAsync(byte[] b, int o, int n, CancellationToken ct) { return _s.WriteAsync(b, o, n, ct); }
        public override Task FlushAsync(CancellationToken ct) { return _s.FlushAsync(ct); }
        protected override void Dispose(bool disposing) { if (disposing) Close(); }
    }

    public static class TTransportSync
    {
        public static void Open(this TTransport transport) { transport.OpenAsync(CancellationToken.None).GetAwaiter().GetResult(); }
    }
}
