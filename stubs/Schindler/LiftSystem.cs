// Stands in for the lift system's destination-control server that 038_QuadeDor talks to: TCP on
// 127.0.0.1:4040 (user records) and :5050 (lift calls). A telegram is STX, 3-digit id, 2-digit command,
// '|'-ended fields, ETX (UTF-8); each is answered STX id reply [code|] ETX, the same id.
// 4040: 00 alive -> 01; 06 user record (id|name|first||||profile|card1|card2|card3|begin|expired|) is kept -> 03;
//       08 user id is removed -> 05, code 2 when unknown. 5050: 00 -> 01; 12 call (terminal|profile|user|)
//       and 14 call (terminal|user|) for a kept user -> 03, code 2 when unknown. Anything else: code 1.
// Usage: Schindler  (stdin: "mute" stops answering, as a hung server; "answer" resumes).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Schindler
{
    public class LiftSystem
    {
        public const int REC_PORT = 4040, CALL_PORT = 5050;

        public readonly ConcurrentDictionary<string, string[]> Users = new ConcurrentDictionary<string, string[]>();
        public readonly ConcurrentQueue<string> Calls = new ConcurrentQueue<string>();
        public readonly ConcurrentQueue<string> Received = new ConcurrentQueue<string>();
        public volatile bool Silent;
        public event Action<string> Log;

        private readonly List<TcpListener> _listeners = new List<TcpListener>();

        public void Start()
        {
            foreach (int port in new[] { REC_PORT, CALL_PORT })
            {
                var listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                _listeners.Add(listener);
                new Thread(() => accept(listener, port)) { IsBackground = true }.Start();
            }
        }

        private void accept(TcpListener listener, int port)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => serve(client, port)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
        }

        private void serve(TcpClient client, int port)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var frame = new List<byte>();
                var buffer = new byte[4096];
                try
                {
                    for (int n; (n = stream.Read(buffer, 0, buffer.Length)) > 0;)
                        for (int i = 0; i < n; i++)
                        {
                            if (buffer[i] == 0x02) frame.Clear();
                            else if (buffer[i] != 0x03) frame.Add(buffer[i]);
                            else
                            {
                                string reply = answer(port, Encoding.UTF8.GetString(frame.ToArray()));
                                if (Silent) continue;
                                byte[] bytes = Encoding.UTF8.GetBytes("\u0002" + reply + "\u0003");
                                stream.Write(bytes, 0, bytes.Length);
                            }
                        }
                }
                catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException) { }
            }
        }

        /// <summary>The reply text (id, reply command, error code and '|' if any) to one telegram.</summary>
        private string answer(int port, string telegram)
        {
            Received.Enqueue(port + " " + telegram);
            string id = telegram.Length >= 3 ? telegram.Substring(0, 3) : "000";
            string cmd = telegram.Length >= 5 ? telegram.Substring(3, 2) : "";
            string[] f = telegram.Length > 5 ? telegram.Substring(5).Split('|') : new string[0];
            string reply = cmd, code = "1";
            switch (port + ":" + cmd)
            {
                case "4040:00":
                case "5050:00": reply = "01"; code = ""; break;
                case "4040:06":
                    reply = "03";
                    if (f.Length >= 12 && f[0] != "") { Users[f[0]] = f; code = ""; }
                    break;
                case "4040:08":
                    string[] gone;
                    reply = "05"; code = f.Length > 0 && Users.TryRemove(f[0], out gone) ? "" : "2";
                    break;
                case "5050:12":
                case "5050:14":
                    reply = "03";
                    string user = f.Length >= 3 ? f[cmd == "12" ? 2 : 1] : null;
                    code = user == null ? "1" : Users.ContainsKey(user) ? "" : "2";
                    if (code == "") Calls.Enqueue(string.Join("|", f.Take(cmd == "12" ? 3 : 2)));
                    break;
            }
            string text = id + reply + (code == "" ? "" : code + "|");
            Log?.Invoke(string.Format("{0} <- {1}   -> {2}{3}", port, telegram, text, Silent ? " (muted)" : ""));
            return text;
        }

        public void Stop()
        {
            foreach (TcpListener listener in _listeners) listener.Stop();
        }

        static void Main()
        {
            var lift = new LiftSystem();
            lift.Log += Console.WriteLine;
            lift.Start();
            Console.WriteLine("lift system on 127.0.0.1:{0} and :{1}", REC_PORT, CALL_PORT);
            for (string line; (line = Console.ReadLine()) != null;)
                if (line == "mute" || line == "answer") lift.Silent = line == "mute";
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
