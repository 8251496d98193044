// Stands in for a Sphinx access-control server (its binary TCP protocol on 127.0.0.1:3308) and the access points
// of its controllers. Packets: big-endian length (with the 16-byte header), type (0 async, 1 request, 2 reply),
// transaction id, command, payload. Answers hello 0x69, login 0x6B (login/password checked, variant 14 gives the
// database host/port/login/password), ping 0x50, all states 0x54 (-> 0x55), subscribe 0x6E, last id 0xE3 (-> 0xE4),
// subscribe from id 0xE6 (-> logged events 0xE5), delegation 0x98, device variable 0x59 (-> 0x5A), mode 0x60,
// sync 0x88, database writes 0x85 (kept in memory, new id in the reply) and selects 0x74 (devices, employees).
// Usage: Sphinx LOGIN PASSWORD [DBPORT DBUSER DBPASS]; stdin lines (see Command) raise device traffic;
// every packet received is printed as one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Sphinx
{
    public class Ap
    {
        public int Id, Mode, Var13, Var21;
        public string Name;
        public bool Online = true;
    }

    public class Server
    {
        public const int PORT = 3308;
        public readonly Dictionary<int, Ap> Aps = new Dictionary<int, Ap>();
        public readonly Dictionary<int, string> Employees = new Dictionary<int, string>();
        public event Action<string> Log;
        public string Login, Password, DbUser = "", DbPass = "";
        public int DbPort = 3306, DbVer = 210;

        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, PORT);
        private readonly List<Link> _links = new List<Link>();
        private readonly List<byte[]> _log = new List<byte[]>();
        private int _nextId = 100, _request;

        class Link
        {
            public NetworkStream Stream;
            public bool Events, Logged, Delegation;
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient c;
                    try { c = await _listener.AcceptTcpClientAsync(); } catch { return; }
                    var link = new Link { Stream = c.GetStream() };
                    lock (_links) _links.Add(link);
                    var _ = Task.Run(() => serve(link));
                }
            });
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_links) { _links.ForEach(l => l.Stream.Close()); _links.Clear(); }
        }

        private void serve(Link link)
        {
            var r = new BinaryReader(link.Stream);
            try
            {
                while (true)
                {
                    int len = be(r.ReadBytes(4), 0);
                    byte[] h = r.ReadBytes(12), data = r.ReadBytes(len - 16);
                    handle(link, be(h, 0), be(h, 4), be(h, 8), data);
                }
            }
            catch (Exception) { lock (_links) _links.Remove(link); }
        }

        private void handle(Link link, int type, int trid, int cmd, byte[] d)
        {
            Action<int, byte[]> reply = (c, p) => send(link, 2, trid, c, p);
            switch (cmd)
            {
                case 0x69:
                    print("hello");
                    reply(0x6A, cat(Encoding.ASCII.GetBytes("Sphinx\0\0"), new byte[1], be(DbVer)));
                    break;
                case 0x6B:
                    int pos = 8;
                    string login = str(d, ref pos), pass = str(d, ref pos);
                    bool ok = login == Login && pass == Password;
                    print("login " + login + " variant " + be(d, 0) + (ok ? " ok" : " refused"));
                    var p = cat(be(ok ? 0 : 1), z(ok ? "Login accepted" : "Wrong login or password"));
                    if (ok && be(d, 0) >= 14) p = cat(p, z(""), be(DbPort), z(DbUser), z(DbPass));
                    reply(0x6C, p);
                    break;
                case 0x50: reply(0x51, new byte[0]); break;
                case 0x54: print("all states"); sendStates(link); break;
                case 0x6E: print("subscribe"); link.Events = true; break;
                case 0xE3: print("last id"); send(link, 0, 0, 0xE4, be(_log.Count)); break;
                case 0xE6:
                    print("subscribe from " + be(d, 0));
                    lock (_log)
                    {
                        link.Events = link.Logged = true;
                        for (int i = Math.Max(be(d, 0), 0); i < _log.Count; i++) send(link, 0, 0, 0xE5, cat(be(i + 1), _log[i]));
                    }
                    break;
                case 0x98: print("delegation " + d[0]); link.Delegation = d[0] == 1; break;
                case 0x9A: print(string.Format("policy reply {0} reason {1} direction {2} flags {3}", be(d, 0), d[4], d[5], d[7])); break;
                case 0x9B: print("operator reply ap " + be(d, 0) + " allow " + d[4]); break;
                case 0x60:
                    print("mode ap " + be(d, 0) + " " + be(d, 4));
                    Ap ap;
                    if (Aps.TryGetValue(be(d, 0), out ap)) { ap.Mode = be(d, 4); broadcast(l => l.Events, 0x55, states(new[] { ap })); }
                    break;
                case 0x61: print("reset ap " + be(d, 0)); break;
                case 0x62: print("open ap " + be(d, 0) + " direction " + d[4]); break;
                case 0x59:
                    print("variable ap " + be(d, 0) + " group " + be(d, 4));
                    if (Aps.TryGetValue(be(d, 0), out ap))
                        send(link, 0, 0, 0x5A, cat(be(ap.Id), be(be(d, 4)), be(be(d, 4) == 13 ? ap.Var13 : ap.Var21)));
                    break;
                case 0x88: print("sync"); reply(0x89, be(0)); break;
                case 0x85: reply(0x86, cat(be(0), BitConverter.GetBytes(dbWrite(d)))); break;
                case 0x74: reply(0x75, select(be(d, 0), be(d, 4), be(d, 8))); break;
                default: print("command " + cmd.ToString("X2")); break;
            }
        }

        // Writes to the controller database; employees keep their "ITV<id>|name" text, the rest is only printed.
        private int dbWrite(byte[] d)
        {
            int req = be(d, 0), id = 0;
            if (req == 0) Employees.Clear();
            if (req == 6 || req == 7) id = Interlocked.Increment(ref _nextId);
            int pos = req == 6 ? 8 : 4;
            string text = req == 6 || req == 7 ? str(d, ref pos) : "";
            if (req == 6) lock (Employees) Employees[id] = text;
            if (req == 16) lock (Employees) Employees.Remove(be(d, 4));
            print(string.Format("db {0} {1}{2}", req, d.Length > 4 ? be(d, 4) : 0, text.Length > 0 ? " " + text + " -> " + id : ""));
            return id;
        }

        private byte[] select(int table, int from, int count)
        {
            print("select " + table + " " + from + " " + count);
            var rows = new List<byte>();
            if (table == 2)
                foreach (var ap in Aps.Values.Skip(from).Take(count))
                    rows.AddRange(row(cat(be(ap.Id), z(ap.Name), z(""), new byte[8])));
            if (table == 4)
                lock (Employees)
                    foreach (var e in Employees.Skip(from).Take(count))
                        rows.AddRange(row(cat(be(e.Key), new byte[4], z("EMP"), z(e.Value), new byte[12])));
            // The device count reads least significant byte first, the employee count big-endian.
            byte[] total = table == 1 ? BitConverter.GetBytes(Aps.Count) : be(table == 3 ? Employees.Count : 0);
            return cat(be(0), be(table), total, rows.ToArray(), new byte[4]);
        }

        private static byte[] row(byte[] body) { return cat(be(body.Length + 4), body); }

        /// <summary>
        /// One stdin line: "ap ID NAME" adds an online access point; "state ID ONLINE MODE"; "quality ID VALUE";
        /// "var ID GROUP VALUE" sets a variable (13: bit 28 battery power, 21: output bits);
        /// "event AP TYPE(hex) DIRECTION CODE [CARDTYPE FACILITY NUMBER [OBJID NAME]]" (e.g. event 5 FE06 2 1 24 12 345);
        /// "opend AP" ends an operator request; "request AP FACILITY NUMBER DIRECTION(1 in, 2 out)" asks for an access decision.
        /// </summary>
        public void Command(string line)
        {
            string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) return;
            Func<int, int> n = i => int.Parse(a[i]);
            Ap ap;
            switch (a[0])
            {
                case "ap": Aps[n(1)] = new Ap { Id = n(1), Name = a.Length > 2 ? a[2] : "AP" + a[1] }; break;
                case "state":
                    ap = Aps[n(1)]; ap.Online = n(2) == 1; ap.Mode = n(3);
                    broadcast(l => l.Events, 0x55, states(new[] { ap }));
                    break;
                case "quality": broadcast(l => l.Events, 0x56, cat(be(n(1) << 8 | n(2)), be(-1))); break;
                case "var":
                    ap = Aps[n(1)];
                    if (n(2) == 13) ap.Var13 = n(3); else ap.Var21 = n(3);
                    broadcast(l => l.Events, 0x5A, cat(be(ap.Id), be(n(2)), be(n(3))));
                    break;
                case "event":
                    int type = Convert.ToInt32(a[2], 16);
                    byte[] ev = devEvent(0, n(1), type, (byte)n(3), (byte)n(4), a.Length > 7 ? n(5) : 0, a.Length > 7 ? n(6) : 0,
                        a.Length > 7 ? n(7) : 0, a.Length > 9 ? n(8) : 0, a.Length > 9 ? a[9] : "");
                    broadcast(l => l.Events, 0x6D, ev);
                    if (type != 0xFE0E)
                        lock (_log) { _log.Add(ev); broadcast(l => l.Logged, 0xE5, cat(be(_log.Count), ev)); }
                    break;
                case "opend": broadcast(l => l.Events, 0x6D, devEvent(2, n(1), 0, 0, 0, 0, 0, 0, 0, "")); break;
                case "request":
                    byte[] q = cat(be(Interlocked.Increment(ref _request)), be(1), new byte[] { 1, (byte)n(2) }, be16(n(3)), new byte[8], new[] { (byte)n(4) }, be(n(1)));
                    broadcast(l => l.Delegation, 0x99, q);
                    break;
            }
        }

        // Standard event: sub-code, date (year 2 bytes, month..second), ap, object, name offset - 20, type, direction,
        // code, card type (one byte earlier for 0xFE0E/0xFE18) and card, the name at byte 44.
        private static byte[] devEvent(byte sub, int ap, int type, byte dir, byte code, int cardType, int fac, int number, int obj, string name)
        {
            DateTime t = DateTime.Now;
            var e = new byte[44];
            e[0] = sub;
            Array.Copy(cat(be16(t.Year), new[] { (byte)t.Month, (byte)t.Day, (byte)t.Hour, (byte)t.Minute, (byte)t.Second }), 0, e, 1, 7);
            Array.Copy(cat(be(ap), be(obj), be(24), be16(type)), 0, e, 8, 14);
            e[24] = dir; e[25] = code;
            int at = type == 0xFE0E || type == 0xFE18 ? 29 : 30;
            e[at] = (byte)cardType;
            byte[] card = cardType == 24 ? cat(new[] { (byte)fac }, be16(number)) : cat(be16(fac), be16(number));
            if (cardType != 0) Array.Copy(card, 0, e, at + 1, card.Length);
            return cat(e, z(name));
        }

        private byte[] states(IEnumerable<Ap> aps)
        {
            return cat(aps.Select(a => be(a.Id << 8 | (a.Online ? 0x10 : 0) | a.Mode)).Concat(new[] { be(-1) }).ToArray());
        }

        private void sendStates(Link link) { send(link, 0, 0, 0x55, states(Aps.Values)); }

        private void broadcast(Func<Link, bool> to, int cmd, byte[] payload)
        {
            Link[] links;
            lock (_links) links = _links.Where(to).ToArray();
            foreach (var l in links) send(l, 0, 0, cmd, payload);
        }

        private static void send(Link link, int type, int trid, int cmd, byte[] payload)
        {
            byte[] p = cat(be(payload.Length + 16), be(type), be(trid), be(cmd), payload);
            lock (link) try { link.Stream.Write(p, 0, p.Length); } catch { }
        }

        private void print(string s) { Log?.Invoke(s); }

        private static byte[] be(int v) { return BitConverter.GetBytes(v).Reverse().ToArray(); }
        private static byte[] be16(int v) { return new[] { (byte)(v >> 8), (byte)v }; }
        private static int be(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
        private static byte[] z(string s) { return Encoding.UTF8.GetBytes(s + "\0"); }
        private static byte[] cat(params byte[][] parts) { return parts.SelectMany(x => x).ToArray(); }

        private static string str(byte[] d, ref int pos)
        {
            int end = Array.IndexOf(d, (byte)0, pos);
            if (end < 0) end = d.Length;
            string s = Encoding.UTF8.GetString(d, pos, end - pos);
            pos = end + 1;
            return s;
        }

        public static void Main(string[] args)
        {
            var s = new Server { Login = args[0], Password = args[1] };
            if (args.Length > 4) { s.DbPort = int.Parse(args[2]); s.DbUser = args[3]; s.DbPass = args[4]; }
            s.Log += Console.WriteLine;
            s.Start();
            Console.WriteLine("listening on 127.0.0.1:" + PORT);
            string line;
            while ((line = Console.ReadLine()) != null)
                try { s.Command(line); } catch (Exception e) { Console.WriteLine("bad command: " + e.Message); }
            s.Stop();
        }
    }
}
