// Stands in for a DSC IT-100 panel interface at the far end of a serial line (the socat pty "panel").
// Packets are ASCII: 3-digit command, data, 2-hex-digit sum checksum, CRLF. Each packet received with a
// good checksum is acknowledged (500 + the command); each stdin line (command + data, e.g. 6090001) is
// sent framed as a panel event. The panel keeps what those events report: each of its 64 zones open (609) or
// restored (610), each of its 8 partitions in the last state reported (650-657, 673; ready, 650, at first),
// and answers a status request (001), after its ACK, with those states. Usage: DscPanel PATH
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

static class Program
{
    static FileStream _line;
    static readonly bool[] _open = new bool[65];
    static readonly string[] _partition = Enumerable.Range(0, 9).Select(p => "650" + p).ToArray();
    static readonly string[] PartitionStates = { "650", "651", "652", "653", "654", "655", "656", "657", "673" };

    static void keep(string packet)
    {
        int n;
        if (packet.Length < 4 || !int.TryParse(packet.Substring(3), out n)) return;
        string command = packet.Substring(0, 3);
        if ((command == "609" || command == "610") && n >= 1 && n <= 64) _open[n] = command == "609";
        else if (PartitionStates.Contains(command) && packet[3] >= '1' && packet[3] <= '8') _partition[packet[3] - '0'] = packet;
    }

    static string frame(string packet)
    {
        return packet + ((byte)packet.Sum(c => c)).ToString("X2") + "\r\n";
    }

    static void send(string packet)
    {
        byte[] data = Encoding.ASCII.GetBytes(frame(packet));
        lock (_line) { _line.Write(data, 0, data.Length); _line.Flush(); }
        Console.WriteLine("-> " + packet);
    }

    static void Main(string[] args)
    {
        _line = new FileStream(args[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
        new Thread(() =>
        {
            string text = "";
            byte[] buffer = new byte[256];
            for (int n; (n = _line.Read(buffer, 0, buffer.Length)) > 0;)
            {
                text += Encoding.ASCII.GetString(buffer, 0, n);
                for (int end; (end = text.IndexOf("\r\n")) >= 0; text = text.Substring(end + 2))
                {
                    string packet = text.Substring(0, end);
                    Console.WriteLine("<- " + packet);
                    if (packet.Length >= 5 && frame(packet.Substring(0, packet.Length - 2)) == packet + "\r\n")
                    {
                        send("500" + packet.Substring(0, 3));
                        if (packet.StartsWith("001"))
                        {
                            for (int z = 1; z <= 64; z++) send((_open[z] ? "609" : "610") + z.ToString("D3"));
                            for (int p = 1; p <= 8; p++) send(_partition[p]);
                        }
                    }
                }
            }
        }) { IsBackground = true }.Start();
        for (string line; (line = Console.ReadLine()) != null;)
            if (line.Trim().Length > 0) { keep(line.Trim()); send(line.Trim()); }
        Thread.Sleep(Timeout.Infinite);
    }
}
