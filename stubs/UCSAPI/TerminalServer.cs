// Stands in for the UCSAPI terminal-server SDK (UCSAPI.dll): the server that Jalrofen terminals and ACU panels
// connect to. It listens on 127.0.0.1:<port>; each terminal is one TCP connection of text lines, fields split by '|'.
// A terminal's first line is LINK|<terminal id>|<model and firmware>; every later line is an event of that terminal.
// Commands go to a terminal the same way. Received reports (id, fields), LINK and LOST (connection closed) included.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UCSAPI
{
    public sealed class TerminalServer
    {
        public const int OK = 0, ALREADY_STARTED = 2, SOCKET_ERROR = 3, NOT_CONNECTED = 517;
        private TcpListener _listener;
        private readonly ConcurrentDictionary<int, (StreamWriter writer, string version, TcpClient client)> _terminals = new();
        private readonly object _links = new object(); // a LINK and a LOST are each registered and reported as one step

        public event Action<int, string[]> Received;

        public IDictionary<int, string> Terminals
        {
            get { var d = new Dictionary<int, string>(); foreach (var t in _terminals) d[t.Key] = t.Value.version; return d; }
        }

        public int Start(int port)
        {
            if (_listener != null) return ALREADY_STARTED;
            try
            {
                var listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                _listener = listener;
                new Thread(() => accept(listener)) { IsBackground = true }.Start();
                return OK;
            }
            catch (SocketException) { return SOCKET_ERROR; }
        }

        public void Stop()
        {
            _listener?.Stop();
            _listener = null;
            foreach (var t in _terminals.Values) t.client.Close();
        }

        public int Send(int terminalId, params object[] fields)
        {
            if (!_terminals.TryGetValue(terminalId, out var t)) return NOT_CONNECTED;
            try { lock (t.writer) t.writer.WriteLine(string.Join("|", fields)); return OK; }
            catch (IOException) { return NOT_CONNECTED; }
            catch (ObjectDisposedException) { return NOT_CONNECTED; }
        }

        private void accept(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void serve(TcpClient client)
        {
            int id = -1;
            try
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream);
                var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\n" };
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var f = line.Split('|');
                    if (id < 0)
                    {
                        if (f.Length < 3 || f[0] != "LINK" || !int.TryParse(f[1], out id)) { id = -1; continue; }
                        lock (_links) { _terminals[id] = (writer, f[2], client); Received?.Invoke(id, new[] { "LINK", f[2] }); }
                    }
                    else
                        Received?.Invoke(id, f);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                client.Close();
                lock (_links)
                    if (id >= 0 && _terminals.TryGetValue(id, out var t) && t.client == client && _terminals.TryRemove(id, out _))
                        Received?.Invoke(id, new[] { "LOST" });
            }
        }
    }
}
