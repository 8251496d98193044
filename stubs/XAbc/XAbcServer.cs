// Stands in for the XABC access-control server's JSON HTTP API (bodies in cp1251) and for the vendor
// namespaces XAbc / FortNetUsbAPI that the driver imports. Listens on 127.0.0.1 only. One JSON store keeps
// Hardware (with HardwareStat), Accesslevel, Department, Person and Card; PUTs write it, GETs read it, and
// /online/ streams the state list on connect, then each state change and event.
// Usage: XAbcServer PORT [STORE.json]; stdin lines: "event HWLID MSGLID KIND [CARD]", "state HWLID FIELD VALUE".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace FortNetUsbAPI { internal static class Imported { } }

namespace XAbc
{
    public class XAbcServer
    {
        private static readonly Encoding Cp1251 = Encoding.GetEncoding(1251);
        private readonly TcpListener _listener;
        private readonly List<Stream> _online = new List<Stream>();
        public readonly JObject Store;

        public XAbcServer(int port, JObject store)
        {
            Store = store;
            foreach (var n in new[] { "Hardware", "Accesslevel", "Department", "Person", "Card" })
                if (Store[n] == null) Store[n] = new JArray();
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(() => { try { while (true) { var c = _listener.AcceptTcpClient(); new Thread(() => serve(c)) { IsBackground = true }.Start(); } } catch (Exception) { } }) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }
        public int OnlineCount { get { lock (_online) return _online.Count; } }

        public void Stop()
        {
            _listener.Stop();
            lock (_online) { _online.ForEach(s => s.Close()); _online.Clear(); }
        }

        private JObject find(string list, string key, string value)
        {
            return Store[list].OfType<JObject>().FirstOrDefault(o => (string)o[key] == value);
        }

        private JObject upsert(string list, string key, string value)
        {
            var o = find(list, key, value);
            if (o != null) return o;
            int lid = Store[list].Select(x => { int.TryParse((string)x["LID"], out int v); return v; }).DefaultIfEmpty(0).Max() + 1;
            o = new JObject { [key] = value, ["LID"] = lid.ToString() };
            ((JArray)Store[list]).Add(o);
            return o;
        }

        private static JObject stateOf(JObject hw)
        {
            return new JObject { ["LID"] = hw["LID"], ["Name"] = hw["Name"], ["HardwareStat"] = hw["HardwareStat"] ?? new JObject() };
        }

        private static JObject wrap(string outer, string inner, JToken value)
        {
            return new JObject { [outer] = new JObject { [inner] = value } };
        }

        /// <summary>Sends the messages, back to back in one write, to every open /online/ stream.</summary>
        public void Push(params JObject[] messages)
        {
            byte[] data = Cp1251.GetBytes(string.Concat(messages.Select(m => m.ToString(Newtonsoft.Json.Formatting.None))));
            lock (_online)
                foreach (var s in _online.ToList())
                    try { s.Write(data, 0, data.Length); s.Flush(); } catch (Exception) { _online.Remove(s); }
        }

        public bool SetState(string lid, string field, string value)
        {
            JObject hw;
            lock (Store)
            {
                if ((hw = find("Hardware", "LID", lid)) == null) return false;
                if (hw["HardwareStat"] == null) hw["HardwareStat"] = new JObject();
                hw["HardwareStat"][field] = value;
            }
            Push(wrap("HardwaresStat", "Hardware", stateOf(hw)));
            return true;
        }

        /// <summary>An event of message MSGLID/KIND on hardware LID; a known card names its owner.</summary>
        public void Event(string lid, string msgLid, string kind, string card)
        {
            var ev = new JObject { ["DateTime"] = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") };
            string comment = "";
            lock (Store)
            {
                var hw = find("Hardware", "LID", lid);
                if (hw != null) ev["hardware"] = stateOf(hw);
                if (card != null)
                {
                    ev["card"] = card;
                    var owner = find("Person", "LID", (string)find("Card", "LID", card)?["OwnerLID"]);
                    if (owner != null)
                    {
                        comment = owner["LastName"] + " " + owner["FirstName"];
                        ev["person"] = new JObject { ["LID"] = owner["LID"], ["FullName"] = comment };
                    }
                }
            }
            ev["message"] = new JObject { ["LID"] = msgLid, ["Kind"] = kind, ["Name"] = kind, ["Comment"] = comment };
            Push(new JObject { ["Event"] = ev });
        }

        private static string readLine(Stream s)
        {
            var b = new List<byte>();
            int c;
            while ((c = s.ReadByte()) >= 0 && c != '\n') b.Add((byte)c);
            return c < 0 ? null : Encoding.ASCII.GetString(b.ToArray()).TrimEnd('\r');
        }

        private void serve(TcpClient client)
        {
            try
            {
                var s = client.GetStream();
                // The driver's keep-alive socket sends bare bytes with no line end: it just stays read here.
                string[] request = (readLine(s) ?? "").Split(' ');
                int length = 0;
                for (string h; !string.IsNullOrEmpty(h = readLine(s));)
                {
                    if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(h.Substring(15).Trim());
                    if (h.StartsWith("Expect: 100-continue", StringComparison.OrdinalIgnoreCase)) write(s, "HTTP/1.1 100 Continue\r\n\r\n");
                }
                if (request.Length < 3) { client.Close(); return; }
                var body = new byte[length];
                for (int n = 0, r; n < length && (r = s.Read(body, n, length - n)) > 0; n += r) { }
                string text = Cp1251.GetString(body);
                Console.WriteLine("{0} {1} {2}", request[0], request[1], text);
                string[] path = request[1].Trim('/').Split('/');
                if (request[0] == "GET" && request[1].Trim('/') == "online")
                {
                    write(s, "HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nConnection: close\r\n\r\n");
                    byte[] list;
                    lock (Store) list = Cp1251.GetBytes(wrap("HardwaresStat", "Hardware", new JArray(Store["Hardware"].Select(h => stateOf((JObject)h)))).ToString(Newtonsoft.Json.Formatting.None));
                    lock (_online) { s.Write(list, 0, list.Length); _online.Add(s); }
                    return;
                }
                JToken reply;
                lock (Store) reply = handle(request[0], path, text.Trim().Length > 0 ? JObject.Parse(text) : null);
                string answer = reply == null ? "" : reply.ToString(Newtonsoft.Json.Formatting.None);
                byte[] data = Cp1251.GetBytes(answer);
                write(s, string.Format("HTTP/1.1 {0}\r\nContent-Type: application/json; charset=windows-1251\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n",
                    reply == null ? "404 Not Found" : "200 OK", data.Length));
                s.Write(data, 0, data.Length);
                client.Close();
            }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); client.Close(); }
        }

        private static void write(Stream s, string text)
        {
            byte[] b = Encoding.ASCII.GetBytes(text);
            s.Write(b, 0, b.Length);
        }

        /// <summary>The reply of one API request, or null for "not found".</summary>
        private JToken handle(string method, string[] p, JObject body)
        {
            string what = method + " " + p[0] + (p.Length > 2 ? "/" + p[p.Length - 1] : "");
            JObject o;
            switch (what)
            {
                case "GET version": return new JObject { ["APIVersion"] = new JObject { ["Version"] = Store["Version"] ?? "1.0" } };
                case "GET hardwares": return p.Length == 1 ? wrap("Hardwares", "Hardware", Store["Hardware"]) : null;
                case "GET accesslevels": return wrap("Accesslevels", "Accesslevel", Store["Accesslevel"]);
                case "GET hardwares/stat":
                    o = find("Hardware", "LID", p[1]);
                    return o == null ? null : wrap("HardwaresStat", "Hardware", stateOf(o));
                case "PUT hardwares/stat":
                    o = find("Hardware", "LID", p[1]);
                    if (o == null) return null;
                    if (o["HardwareStat"] == null) o["HardwareStat"] = new JObject();
                    ((JObject)o["HardwareStat"]).Merge(body["HardwareStat"]);
                    Push(wrap("HardwaresStat", "Hardware", stateOf(o)));
                    return new JObject();
                case "PUT departments":
                    var dep = (JObject)body["Department"];
                    o = upsert("Department", "GID", p[1]);
                    o["Name"] = dep["Name"];
                    o["ParentDepLID"] = find("Department", "GID", (string)dep["ParentDepGID"])?["LID"] ?? o["LID"];
                    return new JObject();
                case "PUT persons":
                    var person = (JObject)body["Person"];
                    o = upsert("Person", "GID", p[1]);
                    foreach (var f in new[] { "FirstName", "LastName", "Patronymic" }) o[f] = person[f];
                    o["DepartmentLID"] = find("Department", "GID", (string)person["DepartmentGID"])?["LID"] ?? "";
                    return new JObject();
                case "PUT cards":
                    var card = (JObject)body["Card"];
                    o = find("Card", "LID", p[1]) ?? new JObject { ["LID"] = p[1] };
                    if (o.Parent == null) ((JArray)Store["Card"]).Add(o);
                    o.Merge(card);
                    o["LID"] = p[1];
                    o["OwnerLID"] = find("Person", "GID", (string)card["OwnerGID"])?["LID"] ?? "";
                    return new JObject();
                case "GET local":
                    if (p.Length == 2 && p[1] == "cards") return wrap("Cards", "Card", Store["Card"]);
                    if (p.Length == 2 && p[1] == "departments") return wrap("Departments", "Department", Store["Department"]);
                    return null;
                case "GET local/persons":
                    return p[1] == "departments" ? wrap("Department", "Person", new JArray(Store["Person"].Where(x => (string)x["DepartmentLID"] == p[2]))) : null;
                default: return null;
            }
        }

        public static void Main(string[] args)
        {
            var server = new XAbcServer(int.Parse(args[0]), args.Length > 1 ? JObject.Parse(File.ReadAllText(args[1])) : new JObject());
            Console.WriteLine("XABC server on 127.0.0.1:" + server.Port);
            for (string line; (line = Console.ReadLine()) != null;)
            {
                string[] a = line.Split(' ');
                if (a[0] == "event" && a.Length > 3) server.Event(a[1], a[2], a[3], a.Length > 4 ? a[4] : null);
                else if (a[0] == "state" && a.Length > 3) server.SetState(a[1], a[2], a[3]);
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
