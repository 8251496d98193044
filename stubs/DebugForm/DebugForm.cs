// Stand-in for the host's driver window. It holds the driver's root handler, listens on 127.0.0.1:<port>
// for the core (stubs/Core), hands the handler a sender before anything is delivered, delivers each line
// received as one Msg through OnMessage, writes each Msg the driver sends as one line, shows the caption,
// icon and a log of the traffic, and calls Release when the window closes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ITV.Misc;
using SharpHandlers;

namespace DebugForm
{
    public class StartupParameters
    {
        public StartupParameters(ushort port, Icon icon, string caption)
        {
            Port = port;
            Icon = icon;
            Caption = caption;
        }

        public ushort Port { get; private set; }
        public Icon Icon { get; private set; }
        public string Caption { get; private set; }
    }

    public static class Utility
    {
        private static bool _enabled;

        /// <summary>Writes every unhandled exception of the process to the trace log.</summary>
        public static void EnableDumpCollector()
        {
            if (_enabled) return;
            _enabled = true;
            AppDomain.CurrentDomain.UnhandledException += (s, e) => Trace.WriteLine("Unhandled: " + e.ExceptionObject);
        }
    }

    /// <summary>A handler with a service routine the window can start.</summary>
    public interface ICustomService
    {
        void DoServiceRoutine();
    }

    public class DebugForm : Form, IMessageSender
    {
        private readonly IntellectMessageHandler _handler;
        private readonly TcpListener _listener;
        private readonly TextBox _log;
        private readonly object _sync = new object();
        private readonly List<string> _pending = new List<string>();
        private StreamWriter _writer;

        public DebugForm(IntellectMessageHandler handler, ushort port, Icon icon, string caption)
        {
            _handler = handler;
            _handler.MessageSender = this;
            Text = caption;
            if (icon != null) Icon = icon;
            Size = new Size(640, 400);
            _log = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            Controls.Add(_log);
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            log(string.Format("{0}: listening on 127.0.0.1:{1}", caption, port));
            new Thread(listen) { IsBackground = true }.Start();
        }

        public DebugForm(IntellectMessageHandler handler, StartupParameters parameters)
            : this(handler, parameters.Port, parameters.Icon, parameters.Caption)
        {
        }

        /// <summary>Sends one message to the core; kept until a core connects.</summary>
        public void SendMsg(ref Msg msg)
        {
            string line = msg.ToString();
            log("-> " + line);
            lock (_sync)
            {
                if (_writer == null) _pending.Add(line);
                else write(line);
            }
        }

        private void write(string line)
        {
            try
            {
                _writer.WriteLine(line);
            }
            catch (IOException)
            {
                _writer = null;
                _pending.Add(line);
            }
        }

        private void listen()
        {
            while (true)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                using (client)
                using (NetworkStream stream = client.GetStream())
                using (StreamReader reader = new StreamReader(stream, new UTF8Encoding(false)))
                {
                    lock (_sync)
                    {
                        _writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                        foreach (string line in _pending) write(line);
                        _pending.Clear();
                    }
                    log("core connected");
                    string text;
                    while ((text = readLine(reader)) != null)
                        if (text.Trim().Length > 0) deliver(text.Trim());
                    lock (_sync) _writer = null;
                    log("core disconnected");
                }
            }
        }

        private static string readLine(StreamReader reader)
        {
            try { return reader.ReadLine(); }
            catch (IOException) { return null; }
        }

        private void deliver(string text)
        {
            Msg msg = new Msg(text);
            log("<- " + msg);
            try
            {
                lock (_handler) _handler.OnMessage(ref msg);
            }
            catch (Exception e)
            {
                log("error: " + e);
            }
        }

        private void log(string line)
        {
            Console.WriteLine(line);
            if (!IsHandleCreated) return;
            try { BeginInvoke((Action)(() => _log.AppendText(line + Environment.NewLine))); }
            catch (InvalidOperationException) { }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _listener.Stop();
            _handler.Release();
            base.OnFormClosed(e);
        }
    }
}
