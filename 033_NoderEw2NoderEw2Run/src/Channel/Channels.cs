/*
 * Hides a serial port and a TCP socket behind one byte-channel base class. The public Open, Close,
 * Write and ReadByte run the protected hooks through guard, so callers see only ChannelException.
 * Settings must be assigned, as the matching nested settings type, before Open, because each open
 * casts it.
 */
namespace NoderEw2.NoderEw2Run.Channel
{
    using System;
    using System.IO.Ports;
    using System.Net.Sockets;

    internal class ChannelException : Exception
    {
        /// <summary>
        /// Copies the inner message, so logs show the original I/O error text.
        /// </summary>
        internal ChannelException(Exception inner) : base(inner.Message, inner) { }
    }

    /// <summary>A byte line to the controllers; every I/O failure comes out as ChannelException.</summary>
    internal abstract class BaseChannel
    {
        internal class ChannelSettings { }

        internal ChannelSettings Settings { get; set; }

        internal abstract bool Connected { get; }

        internal abstract bool SomethingToRead { get; }

        protected abstract void open();
        protected abstract void close();
        protected abstract void write(byte[] data, int offset, int count);
        protected abstract int readByte();

        internal void Open() => guard(open);
        internal void Close() => guard(close);
        internal void Write(byte[] data, int offset, int count) => guard(() => write(data, offset, count));
        /// <summary>
        /// b is overwritten by the hook's return value, so -1 comes back only when the hook itself
        /// returns it. A failure throws instead.
        /// </summary>
        internal int ReadByte() { var b = -1; guard(() => b = readByte()); return b; }

        private static void guard(Action a)
        {
            // The exception filter lets an existing ChannelException pass through, so it is never
            // wrapped twice.
            try { a(); }
            catch (Exception e) when (!(e is ChannelException)) { throw new ChannelException(e); }
        }
    }

    internal class SerialPortChannel : BaseChannel
    {
        internal class SerialChannelSettings : ChannelSettings { internal string Port; }

        private SerialPort _port;

        internal override bool Connected => _port != null && _port.IsOpen;
        internal override bool SomethingToRead => Connected && _port.BytesToRead > 0;

        protected override void open()
        {
            // Settings of another type raise InvalidCastException, which guard turns into
            // ChannelException.
            _port = new SerialPort(((SerialChannelSettings)Settings).Port);
            _port.Open();
        }

        /// <summary>
        /// Calling Close before Open meets a null _port, and guard wraps that
        /// NullReferenceException.
        /// </summary>
        protected override void close() => _port.Close();
        protected override void write(byte[] data, int offset, int count) => _port.Write(data, offset, count);
        protected override int readByte() => _port.ReadByte();
    }

    internal class TcpChannel : BaseChannel
    {
        internal class TcpSettings : ChannelSettings { internal string Ip; internal int Port; }

        private TcpClient _client;

        internal override bool Connected => _client != null && _client.Connected;
        /// <summary>
        /// DataAvailable is a non-blocking check, so polling this does not wait for data.
        /// </summary>
        internal override bool SomethingToRead => Connected && _client.GetStream().DataAvailable;

        protected override void open()
        {
            var s = (TcpSettings)Settings;
            _client = new TcpClient();
            _client.Connect(s.Ip, s.Port);
        }

        protected override void close() => _client.Close();
        protected override void write(byte[] data, int offset, int count) => _client.GetStream().Write(data, offset, count);
        /// <summary>
        /// NetworkStream.ReadByte returns -1 once the remote side has closed the connection.
        /// </summary>
        protected override int readByte() => _client.GetStream().ReadByte();
    }
}
