// Stands in for a CERBERUS fire-alarm station at the far end of a serial line (the socat pty "panel").
// Frames: EB, direction, type, 0, 19-byte units, CRC-16 (high byte first), EB; between the EBs,
// EC is sent as EC ED and EB as EC EC. Each good frame is answered: a poll (ACK frame) with the queued
// status/mode units as one information frame, anything else with an ACK of its units' serial numbers.
// Each command unit received is printed. A stdin line "status|mode LINE DEVICE CHANNEL CODE"
// (numbers decimal or 0x-hex) queues a unit stamped with the clock.
// Usage: Cerberus PATH [STATION]   or   Cerberus mdb FILE < rows ("station line point channel type text")
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

static class Program
{
    static FileStream _line;
    static byte _station = 1;
    static ushort _serial = 100;
    static readonly List<byte[]> _queued = new List<byte[]>();
    static readonly Dictionary<int, string> _commands = new Dictionary<int, string> { { 1, "Activate" }, { 2, "Deactivate" }, { 3, "Enable" },
        { 4, "Disable" }, { 5, "Manual" }, { 6, "Auto" }, { 7, "Silence" }, { 8, "Reset" }, { 10, "Test" }, { 11, "WalkTest" }, { 12, "Restore" },
        { 13, "ActivateLed" }, { 14, "DeactivateLed" }, { 48, "AcknowledgeEvents" }, { 49, "ReportAllEvents" }, { 50, "SynchronizeTime" } };

    static uint num(string s) { return s.StartsWith("0x") ? Convert.ToUInt32(s.Substring(2), 16) : uint.Parse(s); }

    static void Main(string[] args)
    {
        if (args[0] == "mdb")
        {
            var rows = new List<object[]>();
            for (string l; (l = Console.ReadLine()) != null;)
            {
                var p = l.Split(new[] { ' ' }, 6);
                if (p.Length == 6) rows.Add(new object[] { int.Parse(p[0]), int.Parse(p[1]), float.Parse(p[2]), int.Parse(p[3]), int.Parse(p[4]), p[5] });
            }
            Mdb.Write(args[1], rows);
            return;
        }
        if (args.Length > 1) _station = byte.Parse(args[1]);
        _line = new FileStream(args[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
        new System.Threading.Thread(read) { IsBackground = true }.Start();
        for (string l; (l = Console.ReadLine()) != null;)
        {
            var p = l.Trim().Split(' ');
            if (p.Length != 5 || (p[0] != "status" && p[0] != "mode")) { Console.WriteLine("? " + l); continue; }
            DateTime t = DateTime.Now;
            uint line = num(p[1]), device = num(p[2]), code = num(p[4]);
            lock (_queued) _queued.Add(new byte[] { 0, 0, (byte)(p[0] == "status" ? 1 : 2), _station, (byte)(line >> 8), (byte)line,
                (byte)(device >> 24), (byte)(device >> 16), (byte)(device >> 8), (byte)device, (byte)num(p[3]), (byte)(code >> 8), (byte)code,
                (byte)(t.Year % 100), (byte)t.Month, (byte)t.Day, (byte)t.Hour, (byte)t.Minute, (byte)t.Second });
        }
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }

    static void read()
    {
        var buffer = new List<byte>();
        var chunk = new byte[256];
        for (int n; (n = _line.Read(chunk, 0, chunk.Length)) > 0;)
        {
            buffer.AddRange(chunk.Take(n));
            int start, end;
            while ((start = buffer.IndexOf(0xEB)) >= 0 && (end = buffer.IndexOf(0xEB, start + 1)) > 0)
            {
                var frame = new List<byte>();
                for (int i = start; i <= end; i++)
                    frame.Add(buffer[i] == 0xEC && i < end - 1 ? (buffer[++i] == 0xED ? (byte)0xEC : (byte)0xEB) : buffer[i]);
                buffer.RemoveRange(0, end - start < 7 ? end : end + 1);
                if (frame.Count >= 7) handle(frame);
            }
        }
    }

    static void handle(List<byte> f)
    {
        int c = f.Count;
        if ((c - 7) % 19 != 0 || QuadeDor.Crc16.ComputeChecksum(f.ToArray(), 0, c - 3) != (f[c - 3] << 8 | f[c - 2])) { Console.WriteLine("<- bad frame"); return; }
        var units = Enumerable.Range(0, (c - 7) / 19).Select(i => f.GetRange(4 + 19 * i, 19)).ToList();
        foreach (var u in units.Where(u => (f[2] & 1) == 0 && (u[2] & 3) == 3))
            Console.WriteLine("<- {0} station {1} line {2} device 0x{3:X} channel {4}{5}", _commands.TryGetValue(u[11] << 8 | u[12], out var name) ? name : "command " + (u[11] << 8 | u[12]),
                u[3], u[4] << 8 | u[5], (uint)(u[6] << 24 | u[7] << 16 | u[8] << 8 | u[9]), u[10], u[13] + u[14] + u[15] == 0 ? "" : string.Format(" time {0:00}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", u[15], u[14], u[13], u[16], u[17], u[18]));
        List<byte[]> reply;
        int type = 0;
        lock (_queued)
        {
            reply = f[2] == 5 && _queued.Count > 0 ? _queued.ToList() : null;
            if (reply != null) _queued.Clear();
        }
        if (reply == null) { type = 5; reply = units.Select(u => new byte[] { u[0], u[1] }.Concat(new byte[17]).ToArray()).ToList(); }
        else foreach (var u in reply) { u[0] = (byte)(++_serial >> 8); u[1] = (byte)_serial; }
        var o = new List<byte> { 0xEB, 0x80, (byte)type, 0 };
        reply.ForEach(u => o.AddRange(u));
        ushort crc = QuadeDor.Crc16.ComputeChecksum(o.ToArray(), 0, o.Count);
        o.Add((byte)(crc >> 8)); o.Add((byte)crc);
        var data = new List<byte> { 0xEB };
        foreach (byte b in o.Skip(1)) data.AddRange(b == 0xEC ? new byte[] { 0xEC, 0xED } : b == 0xEB ? new byte[] { 0xEC, 0xEC } : new[] { b });
        data.Add(0xEB);
        lock (_line) { _line.Write(data.ToArray(), 0, data.Count); _line.Flush(); }
        if (type == 0) Console.WriteLine("-> {0} event unit(s)", reply.Count);
    }
}
