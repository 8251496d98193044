// Stands in for the host core: connects to a driver window (stubs/DebugForm) on 127.0.0.1:PORT,
// sends each stdin line as one message and prints each message line that comes back.
// Usage: Core PORT [seconds to wait for replies after stdin closes, default 3]
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class Program
{
    static int Main(string[] args)
    {
        int port = int.Parse(args[0]);
        int wait = args.Length > 1 ? int.Parse(args[1]) : 3;
        TcpClient client = null;
        for (var until = DateTime.Now.AddSeconds(10); client == null; Thread.Sleep(250))
        {
            try { client = new TcpClient("127.0.0.1", port); }
            catch (SocketException) { if (DateTime.Now > until) { Console.Error.WriteLine("cannot connect to 127.0.0.1:" + port); return 1; } }
        }
        var utf8 = new UTF8Encoding(false);
        Console.InputEncoding = Console.OutputEncoding = utf8;
        var stream = client.GetStream();
        new Thread(() =>
        {
            try
            {
                var reader = new StreamReader(stream, utf8);
                for (string line; (line = reader.ReadLine()) != null;) Console.WriteLine(line);
            }
            catch (IOException) { }
        }) { IsBackground = true }.Start();
        var writer = new StreamWriter(stream, utf8) { NewLine = "\n", AutoFlush = true };
        for (string line; (line = Console.ReadLine()) != null;)
            if (line.Trim().Length > 0 && !line.StartsWith("#")) writer.WriteLine(line);
        Thread.Sleep(wait * 1000);
        client.Close();
        return 0;
    }
}
