/*
 * Connect, Disconnect, Reconnect and sendCommand all take _lock, so the requests and the link
 * changes never overlap. A non-null _state is the link itself: open sets it and close clears it,
 * and each raises LinkChange with the new state. sendCommand writes one packet and reads until the
 * length named in the reply's header has arrived. On an I/O or parse error it drops the link and
 * returns an empty reply. Reconnect reopens the link only while _stopped is false.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using ITV.Misc;
using Salto.Run.Types;

namespace Salto.Run
{
    /// <summary>
    /// The TCP link to the lock server's host interface: one SHIP request at a time, framed by STP,
    /// answered by one reply. The server address is the root's "ip" and "port".
    /// </summary>
    internal class Network
    {
        /// <summary>
        /// Milliseconds used when a command carries no ReceiveTimeout.
        /// </summary>
        private const int DEFAULT_TIMEOUT = 10000;
        private readonly object _lock = new object();
        private SocketState _state;
        private string _ip, _port;
        /// <summary>
        /// Starts true, so Reconnect does nothing before the first Connect.
        /// </summary>
        private bool _stopped = true;

        public event EventHandler<LinkChangeArgs> LinkChange;

        public bool IsLink { get { return _state != null; } }

        public bool ConnectionParamChanged(Msg msg)
        {
            return msg.GetParam("ip") != _ip || msg.GetParam("port") != _port;
        }

        public void Connect(Msg msg)
        {
            lock (_lock)
            {
                // Closing first raises LinkChange(false) when a link existed.
                close();
                _ip = msg.GetParam("ip");
                _port = msg.GetParam("port");
                _stopped = false;
                // A failed open leaves no link but clears the stop flag, so Reconnect keeps
                // retrying.
                open();
            }
        }

        /// <summary>With stop set, Reconnect stays off until the next Connect.</summary>
        public void Disconnect(bool stop)
        {
            lock (_lock)
            {
                if (stop) _stopped = true;
                close();
            }
        }

        public bool Reconnect()
        {
            lock (_lock) return IsLink || (!_stopped && open());
        }

        /// <summary>Sends a request and returns its reply; an empty reply when there is no link or it failed.</summary>
        public CommandArgs sendCommand(CommandArgs cmd)
        {
            lock (_lock)
            {
                if (!IsLink) return new CommandArgs();
                try
                {
                    Socket s = _state.WorkSocket;
                    // A ReceiveTimeout of zero or less falls back to 10000 ms.
                    s.ReceiveTimeout = cmd.ReceiveTimeout > 0 ? cmd.ReceiveTimeout : DEFAULT_TIMEOUT;
                    s.Send(STP.CreatePacket(SHIP.GetMessage(true, cmd)));
                    int count = 0, header = -1, len = 0;
                    while (header < 0 || count < header + len)
                    {
                        int n = s.Receive(_state.Buffer, count, SocketState.BEFFER_SIZE - count, SocketFlags.None);
                        if (n == 0) throw new IOException("Connection closed");
                        count += n;
                        // For example, a reply starting "a/b/120/" gives len 120 and header
                        // 1+1+3+3 = 8, so reading stops at 128 bytes.
                        string[] head = Encoding.ASCII.GetString(_state.Buffer, 0, Math.Min(count, 32)).Split('/');
                        if (header < 0 && head.Length > 3)
                        {
                            // A non-numeric length throws FormatException, which the catch turns
                            // into an empty reply.
                            len = int.Parse(head[2]);
                            header = head[0].Length + head[1].Length + head[2].Length + 3;
                        }
                    }
                    return SHIP.ParseMessage(STP.ParsePacket(_state.Buffer, count));
                }
                catch (Exception e)
                {
                    // Other exception types propagate and leave the link open.
                    if (!(e is SocketException || e is IOException || e is ArgumentException || e is FormatException)) throw;
                    Salto.Log.WarnFormat("{0}: {1}", cmd.CmdName, e.Message);
                    // Dropping the link discards any half-read reply, and the next request needs
                    // Reconnect.
                    close();
                    return new CommandArgs();
                }
            }
        }

        private bool open()
        {
            var s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                IAsyncResult r = s.BeginConnect(_ip, int.Parse(_port), null, null);
                // A connect that takes longer than 5 seconds is treated as a timeout.
                if (!r.AsyncWaitHandle.WaitOne(5000)) throw new SocketException((int)SocketError.TimedOut);
                s.EndConnect(r);
            }
            catch (Exception e)
            {
                Salto.Log.WarnFormat("Connect {0}:{1}: {2}", _ip, _port, e.Message);
                s.Close();
                return false;
            }
            _state = new SocketState { WorkSocket = s };
            // LinkChange handlers run while _lock is held.
            raise(true);
            return true;
        }

        private void close()
        {
            // A close without a link raises nothing.
            if (_state == null) return;
            _state.WorkSocket.Close();
            _state = null;
            raise(false);
        }

        private void raise(bool isLink)
        {
            var h = LinkChange;
            if (h != null) h(this, new LinkChangeArgs(isLink));
        }
    }
}
