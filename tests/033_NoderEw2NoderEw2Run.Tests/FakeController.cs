// Test side of the line: a controller on 127.0.0.1 speaking the driver's framing (Packet) with a byte memory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NoderEw2.NoderEw2Run.Packets;

class FakeController : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    public readonly ConcurrentDictionary<int, byte> Mem = new ConcurrentDictionary<int, byte>();
    public readonly ConcurrentQueue<Packet> Got = new ConcurrentQueue<Packet>();
    public readonly ConcurrentQueue<byte[]> Events = new ConcurrentQueue<byte[]>();
    public readonly HashSet<byte> Addresses = new HashSet<byte> { 1 };
    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    public FakeController()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        try
        {
            var s = listener.AcceptTcpClient().GetStream();
            var frame = new List<byte>();
            int b;
            while ((b = s.ReadByte()) >= 0)
            {
                if (b == 0xE1) frame.Clear();
                frame.Add((byte)b);
                if (b != 0xE2 || !Packet.TryParse(frame.ToArray(), out var p) || !Addresses.Contains(p.Address)) continue;
                Got.Enqueue(p);
                var c = p.Command;
                int at = c.Length > 3 ? (c[1] << 16) | (c[2] << 8) | c[3] : 0;
                byte[] reply = new byte[] { 0 };
                if (c[0] == 0x14) for (var i = 0; i < c[4]; i++) Mem[at + i] = c[5 + i];
                if (c[0] == 0x15) reply = Enumerable.Range(at, c[4]).Select(a => Mem.TryGetValue(a, out var v) ? v : (byte)0).ToArray();
                if (c[0] == 0x22) reply = Events.TryDequeue(out var ev) ? ev : new byte[] { 0, 0x22 };
                var bytes = new Packet(p.Address, reply) { Seq = p.Seq }.GetBytes();
                s.Write(bytes, 0, bytes.Length);
            }
        }
        catch (Exception) { }
    }

    public byte[] Read(int at, int n) => Enumerable.Range(at, n).Select(a => Mem.TryGetValue(a, out var v) ? v : (byte)0).ToArray();

    /// <summary>An event record as ReadLog returns it (Command = event bytes 1..): time, code, reader, card.</summary>
    public static byte[] Event(byte code, byte reader, DateTime t, ulong card = 0)
    {
        var e = new byte[21];
        e[6] = (byte)(((t.Minute & 3) << 6) | t.Second);
        e[7] = (byte)(((t.Hour & 0xF) << 4) | (t.Minute >> 2));
        e[8] = (byte)(((t.Month & 3) << 6) | (t.Day << 1) | (t.Hour >> 4));
        e[9] = (byte)(((t.Year - 2000) << 2) | (t.Month >> 2));
        e[10] = code;
        e[11] = reader;
        for (var i = 0; i < 8; i++) e[13 + i] = (byte)(card >> (56 - 8 * i));
        return e;
    }

    public void Dispose() => listener.Stop();
}
