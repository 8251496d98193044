/*
 * Keeps one TCP link to an address and port, sends queued packets as ASCII text and raises
 * OnResponse for each chunk it receives. Connect stores the endpoint, creates the queue and starts
 * a worker task. Send queues a packet and starts the worker if none is running, and the worker
 * connects if needed, then sends queued packets in order until the queue is empty. Receiving runs
 * on socket callbacks, and a lost link closes the socket and restarts the worker to reconnect.
 * Connect must be called before Send, because Send adds to the queue that Connect creates.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Collections.Concurrent;

namespace QuadeDor.Protocol
{
    internal class Transport
    {
        private Socket _socket;
        private volatile bool _isEnabled;
        private Task _taskSend;
        private volatile string _ip;
        private volatile int _port;
        private byte[] _buffer;
        private BlockingCollection<Packet> _queueCommand;

        internal event EventHandler<ResponseArgs> OnResponse;

        internal Transport()
        {
            _isEnabled = true;
            _buffer = new byte[1024];

            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _taskSend = Task.CompletedTask;
        }

        internal void Connect(string ip, int port)
        {
            _ip = ip;
            _port = port;
            _isEnabled = true;
            _queueCommand = new BlockingCollection<Packet>();

            // A faulted, finished or canceled task is IsCompleted, so this starts a worker unless
            // one is already running, as Send and Reconnect do.
            if (_taskSend.IsCompleted)
                _taskSend = Task.Factory.StartNew(work);
        }

        private void work()
        {
            try
            {
                Packet cmd;

                while (_isEnabled && _socket.Connected)
                {
                    // FirstOrDefault only looks at the oldest packet. TryTake removes it only
                    // after it is sent, so a packet that fails stays at the head and is retried
                    // after reconnecting. An empty queue gives null, which send counts as failure,
                    // so the loop ends.
                    if (send(_queueCommand.FirstOrDefault()))
                        _queueCommand.TryTake(out cmd);
                    else
                        break;
                }

                // Retries every 5 seconds until connected or Disconnect clears _isEnabled; once
                // connected, commands still queued are sent before the worker exits.
                while (_isEnabled && !_socket.Connected)
                    if (!reconnect())
                        Thread.Sleep(5000);

                while (_isEnabled && _socket.Connected && send(_queueCommand.FirstOrDefault()))
                    _queueCommand.TryTake(out cmd);
            }
            catch
            {
            }
        }

        internal void Reconnect(string ip, int port)
        {
            _ip = ip;
            _port = port;

            // Closing makes the socket report that it is not connected, so the worker goes into
            // its reconnect loop and connects to the new endpoint.
            _socket.Close();

            if (_taskSend.IsCompleted)
                _taskSend = Task.Factory.StartNew(work);
        }

        private bool reconnect()
        {
            try
            {
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                _socket.Connect(_ip, _port);
                // The socket is passed as state so that the callback can tell an old socket from
                // the current one.
                _socket.BeginReceive(_buffer, 0, _buffer.Length, SocketFlags.None, dataReceivedHandler, _socket);

                // Commands still waiting from before the link was lost are kept and sent later.
                if (_queueCommand == null)
                    _queueCommand = new BlockingCollection<Packet>();

            }
            catch
            {
                return false;
            }

            return true;
        }

        internal void Disconnect()
        {
            _isEnabled = false;

            // A worker in the retry loop sees the cleared flag only after its current connect
            // attempt or sleep ends.
            _taskSend.Wait();

            _socket.Close();
            _socket.Dispose();
        }

        private bool send(Packet cm)
        {
            if (cm == null)
                return false;

            try
            {
                _socket.Send(ASCIIEncoding.ASCII.GetBytes(cm.ToString()));
            }
            catch
            {
                return false;
            }

            return true;
        }

        internal void Send(Packet cm)
        {
            _queueCommand.Add(cm);

            if (_taskSend.IsCompleted)
                _taskSend = Task.Factory.StartNew(work);
        }

        private void dataReceivedHandler(IAsyncResult result)
        {
            Socket s = result.AsyncState as Socket;

            try
            {
                int length = s.EndReceive(result);
                if (length == 0)
                {
                    linkLost(s);
                    return;
                }
                if (length > 0)
                {
                    byte[] data = _buffer.Take(length).ToArray();
                    // Each chunk is treated as one message. Every \r\n pair is removed and the
                    // rest is split on commas, so "a,b\r\n" gives ["a","b"].
                    string dataString = ASCIIEncoding.ASCII.GetString(data).Replace("\r\n", "");
                    string[] dataParts = dataString.Split(new char[] { ',' });

                    EventHandler<ResponseArgs> handle = OnResponse;

                    if (handle != null)
                        handle(this, new ResponseArgs(dataParts));
                }
                // Re-arms the receive on the current socket; a zero-length read or any exception
                // closes the link and starts the worker, which reconnects and receives again.
                _socket.BeginReceive(_buffer, 0, _buffer.Length, SocketFlags.None, dataReceivedHandler, _socket);
            }
            catch (Exception)
            {
                linkLost(s);
            }
        }

        private void linkLost(Socket s)
        {
            // Callbacks that arrive after Disconnect, or that come from a socket reconnect has
            // already replaced, are ignored so they cannot close the live socket.
            if (!_isEnabled || s != _socket)
                return;

            s.Close();

            if (_taskSend.IsCompleted)
                _taskSend = Task.Factory.StartNew(work);
        }
    }
}
