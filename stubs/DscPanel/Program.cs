// Stands in for a DSC IT-100 panel interface at the far end of a serial line (the socat pty "panel").
// Packets are ASCII: 3-digit command, data, 2-hex-digit sum checksum, CRLF. Each packet received with a
// good checksum is acknowledged (500 + the command); each stdin line (command + data, e.g. 6090001) is
// sent framed as a panel event. Usage: DscPanel PATH
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

static class Program
{
    static FileStream _line;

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
                        send("500" + packet.Substring(0, 3));
                }
            }
        }) { IsBackground = true }.Start();
        for (string line; (line = Console.ReadLine()) != null;)
            if (line.Trim().Length > 0) send(line.Trim());
        Thread.Sleep(Timeout.Infinite);
    }
}
