// Stands in for a GARLEREX perimeter-fence server reached over TCP (127.0.0.1 only).
// Requests come in framed STX fields ETX (msg,status,objid,line,unit[,more]); a status request "ST" is
// answered with the live-status object id 7 on the request's line and unit. Each stdin line
// (e.g. FE,A,15,2,1) is sent to the connected driver as a reply: the fields and CRLF.
// Usage: Garlerex PORT
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class Program
{
    static Socket _client;

    static void send(string packet)
    {
        Socket c = _client;
        if (c == null) { Console.WriteLine("no driver connected"); return; }
        try { c.Send(Encoding.ASCII.GetBytes(packet + "\r\n")); Console.WriteLine("-> " + packet); }
        catch (SocketException) { Console.WriteLine("driver gone"); }
    }

    static void serve(Socket client)
    {
        string text = "";
        byte[] buffer = new byte[1024];
        try
        {
            for (int n; (n = client.Receive(buffer)) > 0;)
            {
                text += Encoding.ASCII.GetString(buffer, 0, n);
                for (int start, end; (start = text.IndexOf('\u0002')) >= 0 && (end = text.IndexOf('\u0003', start)) > 0; text = text.Substring(end + 1))
                {
                    string[] f = text.Substring(start + 1, end - start - 1).Split(',');
                    Console.WriteLine("<- " + string.Join(",", f));
                    if (f[0] == "ST" && f.Length >= 5)
                        send(string.Join(",", f[0], f[1], "7", f[3], f[4]));
                }
            }
        }
        catch (SocketException) { }
        Console.WriteLine("driver disconnected");
    }

    static void Main(string[] args)
    {
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                Socket c = listener.AcceptSocket();
                Console.WriteLine("driver connected");
                _client = c;
                new Thread(() => serve(c)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
        for (string line; (line = Console.ReadLine()) != null;)
            if (line.Trim().Length > 0) send(line.Trim());
        Thread.Sleep(Timeout.Infinite);
    }
}
