// Stands in for a Fenvabex fire panel at the panel end of a socat pty pair. It frames with the driver's
// own Packet class and CommandTypes: ACKs every frame, answers the driver's network hello with a map
// request, engineer login with the session reply (node 0), sensor value reads and writes from its own
// sensor table (a write is answered with a setup reply and a sensor event), and sends frames typed on stdin.
// Usage: FenvabexPanel <pty path> <panel number>
//   stdin: status <event type> <param1> <param2> <param3> [<param6>] | setup <code> | ping | map
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using QuadeDor;

/// <summary>
/// A background thread cuts incoming bytes into frames between 0xFE markers and acknowledges every
/// frame that is not itself an ACK. It answers each frame under a lock on the line, while the main
/// thread sends typed commands the same way. Outgoing frames carry a six-bit transmit counter and
/// the last received number. They go to whichever node last sent a network frame. The panel's own
/// node is its number with the eight bits reversed, so panel 1 answers as 0x80.
/// </summary>
static class Program
{
    static FileStream _line;
    static byte _addr, _driver = 7, _tx, _rx;
    static ushort _eventNo;
    static readonly Dictionary<int, byte> _sensorFlags = new Dictionary<int, byte>();

    static void Main(string[] args)
    {
        _line = new FileStream(args[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
        byte n = byte.Parse(args[1]);
        for (int i = 0; i < 8; i++) if ((n & (1 << i)) != 0) _addr |= (byte)(1 << (7 - i));
        Console.WriteLine("panel {0} at node 0x{1:X2} on {2}", n, _addr, args[0]);
        new Thread(read) { IsBackground = true }.Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try
            {
                switch (w[0])
                {
                    case "status":
                        status((EventTypes)Enum.Parse(typeof(EventTypes), w[1], true), ushort.Parse(w[2]), byte.Parse(w[3]), byte.Parse(w[4]), w.Length > 5 ? byte.Parse(w[5]) : (byte)0);
                        break;
                    case "setup": send(CommandTypes.CMD_SET_UP, _addr, byte.Parse(w[1])); break;
                    case "ping": sendNet(CommandTypes.CMD_NET_PING); break;
                    case "map": sendNet(CommandTypes.CMD_NET_ASKFOR_MAP); break;
                    default: Console.WriteLine("? status <type> <p1> <p2> <p3> [p6] | setup <code> | ping | map"); break;
                }
            }
            catch (Exception e) { Console.WriteLine("? " + e.Message); }
        }
    }

    static void read()
    {
        var buffer = new List<byte>();
        var chunk = new byte[256];
        for (int n; (n = _line.Read(chunk, 0, chunk.Length)) > 0;)
        {
            buffer.AddRange(chunk.Take(n));
            int start, end;
            while ((start = buffer.IndexOf(0xFE)) >= 0 && (end = buffer.IndexOf(0xFE, start + 1)) > 0)
            {
                Packet p = Packet.Parse(buffer.GetRange(start, end - start + 1));
                buffer.RemoveRange(0, end + 1);
                if (p == null) Console.WriteLine("<- bad frame");
                else lock (_line) handle(p);
            }
        }
    }

    static void handle(Packet p)
    {
        Console.WriteLine("<- {0} {1}{2} from 0x{3:X2} [{4}]", p.Type, (CommandTypes)(p.Type == PacketType.ACK ? p.TxNumber : p.Command), p.IsReq ? " req" : "", p.NodeFrom, string.Join(" ", p.Data.Select(b => b.ToString("X2"))));
        if (p.Type == PacketType.ACK) return;
        _rx = p.TxNumber;
        write(p.GetAckPacket().GetRawData((byte)CommandTypes.PROTOCOL_ACK_STATUS_OK, _rx));
        if (p.Type == PacketType.NET)
        {
            _driver = p.NodeFrom;
            if (p.Command == 0) sendNet(CommandTypes.CMD_NET_ASKFOR_MAP);
            return;
        }
        switch ((CommandTypes)p.Command)
        {
            case CommandTypes.CMD_INIT_SESSION:
                bool eng = p.Data.Count > 1 && p.Data[0] == (byte)CommandTypes.CMD_INIT_SESSION_P1_ENG && p.Data[1] == (byte)CommandTypes.CMD_INIT_SESSION_P2_ENG;
                send(CommandTypes.CMD_INIT_SESSION, 0, eng ? (byte)0x05 : (byte)0x00);
                break;
            case CommandTypes.CMD_READ_SEN_VAL:
                int key = p.Data[0] << 8 | p.Data[1];
                if (p.IsReq)
                {
                    byte flags;
                    if (!_sensorFlags.TryGetValue(key, out flags)) flags = 0x01;
                    send(CommandTypes.CMD_READ_SEN_VAL, _addr, p.Data[0], p.Data[1], flags, 0, 0, 0, 0, 0, 0, 0);
                }
                else
                {
                    bool on = (p.Data[2] & 1) != 0;
                    _sensorFlags[key] = p.Data[2];
                    send(CommandTypes.CMD_SET_UP, _addr, on ? (byte)8 : (byte)9);
                    status(EventTypes.Sensor, (ushort)(1 << (on ? 9 : 3)), p.Data[0], p.Data[1], 0);
                }
                break;
        }
    }

    /// <summary>A status frame: seven counters, then the event at offset 46 (layout of DeviceStatus/DeviceEvent).</summary>
    static void status(EventTypes type, ushort p1, byte p2, byte p3, byte p6)
    {
        var data = new byte[46 + 25];
        int e = 46;
        _eventNo++;
        data[e] = (byte)(_eventNo >> 8); data[e + 1] = (byte)_eventNo;
        data[e + 3] = (byte)type;
        data[e + 4] = (byte)EventStatuses.Active;
        data[e + 15] = (byte)(p1 >> 8); data[e + 16] = (byte)p1;
        data[e + 17] = p2; data[e + 18] = p3; data[e + 21] = p6;
        send(CommandTypes.CMD_STATUS, _addr, data);
    }

    static void send(CommandTypes command, byte from, params byte[] data)
    {
        var p = new Packet((byte)command, _driver, from);
        p.Data.AddRange(data);
        lock (_line) write(p.GetRawData(next(), _rx));
    }

    static void sendNet(CommandTypes command)
    {
        lock (_line) write(Packet.CreateNetPacket((byte)command, _addr, _driver).GetRawData(next(), _rx));
    }

    static byte next() { byte t = _tx; _tx = (byte)((_tx + 1) & 0x3F); return t; }

    static void write(List<byte> raw)
    {
        _line.Write(raw.ToArray(), 0, raw.Count);
        _line.Flush();
    }
}
