// Stands in for NoderEw2 access controllers sharing one line (TCP on 127.0.0.1:PORT, or a pty path for the serial
// mode). Frames: E1, address, seq, command bytes, xor of address/seq/command, E2; inside a frame E1..E4 go as E3,
// byte - E0. A controller answers only its own address and keeps a byte memory: 0x14 writes (3-byte address, count,
// data), 0x15 reads (address, count), 0x1C sets its clock, 0x22 gives the oldest unread event record (or 00 22 when
// there is none), 0x23 marks it read, 0x24 removes all events; anything else (ping, async mode) is acknowledged with 00.
// Usage: NoderEw2 PORT|PATH ADDR... ; stdin: "card ADDR READER VALUE [CODE]" (a card's raw Wiegand value, code 1 by
// default), "event ADDR CODE [READER]", "drop" (closes the line).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NoderEw2
{
    public class Controller
    {
        public readonly ConcurrentDictionary<int, byte> Memory = new ConcurrentDictionary<int, byte>();
        public readonly ConcurrentQueue<byte[]> Events = new ConcurrentQueue<byte[]>();
        public TimeSpan ClockOffset;

        public byte[] Read(int at, int count) => Enumerable.Range(at, count).Select(a => Memory.TryGetValue(a, out var v) ? v : (byte)0).ToArray();

        /// <summary>An event record as the log read returns it: bytes 6-9 the packed time, 10 the code, 11 the reader, 13-20 the card.</summary>
        public void AddEvent(byte code, byte reader, ulong card = 0)
        {
            var t = DateTime.Now + ClockOffset;
            var e = new byte[21];
            e[6] = (byte)(((t.Minute & 3) << 6) | t.Second);
            e[7] = (byte)(((t.Hour & 0xF) << 4) | (t.Minute >> 2));
            e[8] = (byte)(((t.Month & 3) << 6) | (t.Day << 1) | (t.Hour >> 4));
            e[9] = (byte)(((t.Year - 2000) << 2) | (t.Month >> 2));
            e[10] = code;
            e[11] = reader;
            for (var i = 0; i < 8; i++) e[13 + i] = (byte)(card >> (56 - 8 * i));
            Events.Enqueue(e);
        }

        public byte[] Execute(byte[] c)
        {
            int at = c.Length > 3 ? (c[1] << 16) | (c[2] << 8) | c[3] : 0;
            switch (c[0])
            {
                case 0x14: for (var i = 0; i < c[4]; i++) Memory[at + i] = c[5 + i]; break;
                case 0x15: return Read(at, c[4]);
                case 0x1C: ClockOffset = new DateTime(2000 + c[6], c[5], c[4], c[3], c[2], c[1]) - DateTime.Now; break;
                case 0x22: return Events.TryPeek(out var e) ? e : new byte[] { 0, 0x22 };
                case 0x23: Events.TryDequeue(out _); break;
                case 0x24: while (Events.TryDequeue(out _)) { } break;
            }
            return new byte[] { 0 };
        }
    }

    public class Line : IDisposable
    {
        public readonly ConcurrentDictionary<byte, Controller> Controllers = new ConcurrentDictionary<byte, Controller>();
        /// <summary>Every command received, with the address it was sent to.</summary>
        public readonly ConcurrentQueue<Tuple<byte, byte[]>> Received = new ConcurrentQueue<Tuple<byte, byte[]>>();
        private readonly TcpListener _listener;
        private readonly string _path;
        private Stream _stream;

        public Line(string portOrPath, IEnumerable<byte> addresses)
        {
            foreach (var a in addresses) Controllers[a] = new Controller();
            if (int.TryParse(portOrPath, out var port))
            {
                _listener = new TcpListener(IPAddress.Loopback, port);
                _listener.Start();
            }
            else _path = portOrPath;
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        private void Serve()
        {
            while (true)
            {
                try
                {
                    _stream = _listener != null ? _listener.AcceptTcpClient().GetStream() : (Stream)new FileStream(_path, FileMode.Open, FileAccess.ReadWrite);
                    var frame = new List<byte>();
                    int b;
                    while ((b = _stream.ReadByte()) >= 0)
                    {
                        if (b == 0xE1) frame.Clear();
                        frame.Add((byte)b);
                        if (b == 0xE2) Answer(frame);
                    }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
                catch (SocketException) { return; }
            }
        }

        private void Answer(List<byte> frame)
        {
            var body = new List<byte>();
            for (var i = 1; i < frame.Count - 1; i++) body.Add(frame[i] == 0xE3 && ++i < frame.Count - 1 ? (byte)(frame[i] + 0xE0) : frame[i]);
            if (frame[0] != 0xE1 || body.Count < 3 || body.Take(body.Count - 1).Aggregate((byte)0, (x, v) => (byte)(x ^ v)) != body.Last()) return;
            var command = body.Skip(2).Take(body.Count - 3).ToArray();
            if (command.Length == 0 || !Controllers.TryGetValue(body[0], out var controller)) return;
            Received.Enqueue(Tuple.Create(body[0], command));
            var reply = new List<byte> { body[0], body[1] };
            reply.AddRange(controller.Execute(command));
            reply.Add(reply.Aggregate((byte)0, (x, v) => (byte)(x ^ v)));
            var bytes = new List<byte> { 0xE1 };
            foreach (var v in reply) bytes.AddRange(v >= 0xE1 && v <= 0xE4 ? new[] { (byte)0xE3, (byte)(v - 0xE0) } : new[] { v });
            bytes.Add(0xE2);
            _stream.Write(bytes.ToArray(), 0, bytes.Count);
            _stream.Flush();
        }

        /// <summary>One stdin line: card, event or drop.</summary>
        public string Command(string line)
        {
            var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            if (w[0] == "drop") { _stream?.Close(); return "line dropped"; }
            if (w.Length < 3 || !Controllers.TryGetValue(byte.Parse(w[1]), out var c)) return "unknown controller or command: " + line;
            if (w[0] == "card" && w.Length >= 4) c.AddEvent(w.Length > 4 ? byte.Parse(w[4]) : (byte)1, byte.Parse(w[2]), ulong.Parse(w[3]));
            else if (w[0] == "event") c.AddEvent(byte.Parse(w[2]), w.Length > 3 ? byte.Parse(w[3]) : (byte)0);
            else return "unknown command: " + line;
            return "event queued at controller " + w[1];
        }

        public void Dispose()
        {
            _listener?.Stop();
            _stream?.Close();
        }

        public static void Main(string[] args)
        {
            var line = new Line(args[0], args.Skip(1).Select(byte.Parse));
            Console.WriteLine("NoderEw2 controllers " + string.Join(",", args.Skip(1)) + " on " + (line._listener != null ? "127.0.0.1:" + line.Port : args[0]));
            string text;
            while ((text = Console.ReadLine()) != null) Console.WriteLine(line.Command(text));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
