// Stands in for an STX1000 TCP gateway and the card-reader controllers on its line. Listens on 127.0.0.1:PORT and
// answers frames "address, command, data..., 0x00, CR, LF": 0x31 status (8 bytes: inputs, outputs, card flag, 0, 0,
// facility, card high, card low); 0x32 clears the card flag; 0x40 lock relay, 0x41-0x44 outputs 1-4 (time 1 = off,
// 0xFF = on, else on for that many seconds); 0x45 to 0xAB: every controller answers with its address.
// Usage: Stx1000 PORT ADDRESS... ; stdin: "input ADDR BITS" sets the inputs (binary, input 1 last), "card ADDR FACILITY CODE" shows a card.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Stx1000
{
    public class Controller
    {
        public byte Inputs, Outputs, CardFlag, Facility;
        public ushort Card;
    }

    public class Gateway
    {
        public readonly Dictionary<byte, Controller> Controllers = new Dictionary<byte, Controller>();
        public event Action<string> Log;
        private readonly TcpListener _listener;

        public Gateway(int port, IEnumerable<byte> addresses)
        {
            foreach (byte a in addresses) Controllers[a] = new Controller();
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(() => { while (true) { TcpClient c = _listener.AcceptTcpClient(); new Thread(() => serve(c)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        private void serve(TcpClient client)
        {
            var frame = new List<byte>();
            try
            {
                Stream s = client.GetStream();
                for (int b; (b = s.ReadByte()) >= 0;)
                {
                    frame.Add((byte)b);
                    int n = frame.Count;
                    if (n >= 5 && frame[n - 1] == 0x0A && frame[n - 2] == 0x0D && frame[n - 3] == 0) { answer(s, frame.ToArray()); frame.Clear(); }
                }
            }
            catch (IOException) { }
            client.Close();
        }

        private void answer(Stream s, byte[] f)
        {
            byte addr = f[0], cmd = f[1];
            byte[] data = f.Skip(2).Take(f.Length - 5).ToArray();
            Log?.Invoke(string.Format("<- {0:X2} {1:X2} [{2}]", addr, cmd, BitConverter.ToString(data)));
            if (addr == 0xAB && cmd == 0x45)
            {
                foreach (byte a in Controllers.Keys.ToList()) { Thread.Sleep(300); send(s, a, cmd, a); }
                return;
            }
            Controller k;
            if (!Controllers.TryGetValue(addr, out k)) return;
            lock (k)
                if (cmd == 0x31) send(s, addr, cmd, k.Inputs, k.Outputs, k.CardFlag, 0, 0, k.Facility, (byte)(k.Card >> 8), (byte)k.Card);
                else if (cmd == 0x32) { k.CardFlag = 0; send(s, addr, cmd, 1); }
                else if (cmd >= 0x40 && cmd <= 0x44 && data.Length == 1) { relay(addr, k, cmd - 0x40, data[0]); send(s, addr, cmd, data[0]); }
        }

        private void relay(byte addr, Controller k, int number, byte time)
        {
            Log?.Invoke(string.Format("controller {0} relay {1}: {2}", addr, number, time == 1 ? "off" : time == 0xFF ? "on" : "on for " + time + " s"));
            if (number == 0) return;
            byte bit = (byte)(1 << (number - 1));
            k.Outputs = (byte)(time == 1 ? k.Outputs & ~bit : k.Outputs | bit);
            if (time != 1 && time != 0xFF)
                Task.Delay(time * 1000).ContinueWith(_ => { lock (k) k.Outputs = (byte)(k.Outputs & ~bit); });
        }

        private static void send(Stream s, byte addr, byte cmd, params byte[] data)
        {
            byte[] frame = new[] { addr, cmd }.Concat(data).Concat(new byte[] { 0, 0x0D, 0x0A }).ToArray();
            lock (s) s.Write(frame, 0, frame.Length);
        }

        public void SetInputs(byte addr, byte bits) { lock (Controllers[addr]) Controllers[addr].Inputs = bits; }

        public void ShowCard(byte addr, byte facility, ushort card)
        {
            Controller k = Controllers[addr];
            lock (k) { k.Facility = facility; k.Card = card; k.CardFlag = 1; }
        }

        static void Main(string[] args)
        {
            var g = new Gateway(int.Parse(args[0]), args.Skip(1).Select(byte.Parse));
            g.Log += Console.WriteLine;
            Console.WriteLine("STX1000 gateway on 127.0.0.1:" + g.Port);
            for (string line; (line = Console.ReadLine()) != null;)
            {
                string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 3 && w[0] == "input") g.SetInputs(byte.Parse(w[1]), Convert.ToByte(w[2], 2));
                else if (w.Length == 4 && w[0] == "card") g.ShowCard(byte.Parse(w[1]), byte.Parse(w[2]), ushort.Parse(w[3]));
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
