// Stands in for the SALTO lock server's host interface on 127.0.0.1: SHIP XML requests framed
// "STP/00/<len>/<xml>" (ISO-8859-1) over TCP, each answered from a small database of doors, zones,
// groups, users, keys, time-zone tables, calendars, encoders and the audit trail.
// Usage: SaltoServer PORT; stdin lines: door ID NAME | zone ID NAME [DOOR,...] | encoder ID IP |
// event OPERATION DOOR [SUBJECT [SUBJECT_TYPE [IS_EXIT]]] (an audit-trail entry now) | drop (closes the link).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace SaltoStandIn
{
    public class ShipServer
    {
        class Fault : Exception { public readonly int Code; public Fault(int code, string m) : base(m) { Code = code; } }

        static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
        static readonly Dictionary<string, string> Ids = new Dictionary<string, string> {
            { "SaltoDBDoor", "ExtDoorID" }, { "SaltoDBZone", "ExtZoneID" }, { "SaltoDBGroup", "ExtGroupID" }, { "SaltoDBUser", "ExtUserID" },
            { "SaltoDBTimezoneTable", "TimezoneTableID" }, { "SaltoDBCalendar", "CalendarID" } };
        const string TimeFormat = "yyyy-MM-ddTHH:mm:ss";

        readonly TcpListener _listener;
        readonly Dictionary<string, SortedDictionary<string, XElement>> _db = new Dictionary<string, SortedDictionary<string, XElement>>();
        readonly HashSet<string> _keys = new HashSet<string>();
        readonly List<XElement> _encoders = new List<XElement>();
        readonly List<Tuple<DateTime, XElement>> _audit = new List<Tuple<DateTime, XElement>>();
        Socket _client;

        public int Port { get; private set; }

        public ShipServer(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                try { while (true) { Socket c = _listener.AcceptSocket(); _client = c; new Thread(() => serve(c)) { IsBackground = true }.Start(); } }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop() { _listener.Stop(); if (_client != null) _client.Close(); }

        /// <summary>A stored record (entity e.g. SaltoDBUser, by its id), or null.</summary>
        public XElement Get(string entity, string id)
        {
            XElement e;
            lock (_db) return table(entity).TryGetValue(id, out e) ? new XElement(e) : null;
        }

        public void Execute(string line)
        {
            string[] f = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            lock (_db)
                switch (f[0])
                {
                    case "door":
                        table("SaltoDBDoor")[f[1]] = new XElement("SaltoDBDoor", new XElement("ExtDoorID", f[1]), new XElement("Name", string.Join(" ", f.Skip(2))),
                            new XElement("Description", ""), new XElement("OpenTime", 6), new XElement("OpenTimeADA", 20), new XElement("AuditOnKeys", 1),
                            new XElement("AntipassbackEnabled", 0), new XElement("OutwardAntipassback", 0), new XElement("BatteryStatus", 100), new XElement("UpdateRequired", 0));
                        break;
                    case "zone":
                        table("SaltoDBZone")[f[1]] = new XElement("SaltoDBZone", new XElement("ExtZoneID", f[1]), new XElement("Name", f[2]), new XElement("Description", ""),
                            new XElement("SaltoDB.MembershipList.Door_Zone", (f.Length > 3 ? f[3].Split(',') : new string[0])
                                .Select(d => new XElement("SaltoDB.Membership.Door_Zone", new XElement("ExtDoorID", d)))));
                        break;
                    case "encoder":
                        _encoders.Add(new XElement("Row", new XElement("EncoderID", f[1]), new XElement("IPAddress", f[2])));
                        break;
                    case "event":
                        _audit.Add(Tuple.Create(DateTime.Now, new XElement("SaltoDBAuditTrailEvent", new XElement("EventID", _audit.Count + 1),
                            new XElement("Operation", f[1]), new XElement("IsExit", f.Length > 5 ? f[5] : "0"), new XElement("DoorID", f[2]),
                            new XElement("SubjectType", f.Length > 4 ? f[4] : "0"), new XElement("SubjectID", f.Length > 3 ? f[3] : ""))));
                        break;
                    case "drop":
                        if (_client != null) _client.Close();
                        break;
                    default:
                        Console.WriteLine("unknown command"); return;
                }
            Console.WriteLine("ok " + line);
        }

        void serve(Socket c)
        {
            var buf = new List<byte>();
            var chunk = new byte[65536];
            try
            {
                for (int n; (n = c.Receive(chunk)) > 0;)
                {
                    buf.AddRange(chunk.Take(n));
                    for (Match m; (m = Regex.Match(Latin1.GetString(buf.Take(32).ToArray()), @"^STP/00/(\d+)/")).Success && buf.Count >= m.Length + int.Parse(m.Groups[1].Value);)
                    {
                        int len = m.Length + int.Parse(m.Groups[1].Value);
                        string reply = answer(Latin1.GetString(buf.Take(len).ToArray(), m.Length, len - m.Length));
                        buf.RemoveRange(0, len);
                        c.Send(Latin1.GetBytes(string.Format("STP/00/{0}/{1}", reply.Length, reply)));
                    }
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { }
            Console.WriteLine("driver disconnected");
        }

        string answer(string xml)
        {
            XElement call = XElement.Parse(xml);
            string name = (string)call.Element("RequestName");
            Console.WriteLine("<- " + name + " " + call.Element("Params"));
            XElement result;
            try { lock (_db) result = handle(name, call.Element("Params")); }
            catch (Fault f) { result = new XElement("Exception", new XElement("Code", f.Code), new XElement("Message", f.Message)); }
            string reply = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>" + new XElement("RequestResponse", new XElement("RequestName", name), result).ToString(SaveOptions.DisableFormatting);
            Console.WriteLine("-> " + reply);
            return reply;
        }

        XElement handle(string name, XElement p)
        {
            int dot = name.LastIndexOf('.');
            string target = name.Substring(0, Math.Max(dot, 0)), op = name.Substring(dot + 1), idTag;
            Ids.TryGetValue(target, out idTag);
            switch (op)
            {
                case "InsertOrUpdate":
                case "Update":
                    XElement rec = p.Element(target);
                    if (idTag == null || rec == null || rec.Element(idTag) == null) throw new Fault(12, "Invalid input parameter");
                    if (target == "SaltoDBDoor")
                    {
                        rec.SetElementValue("UpdateRequired", 1); // new door data waits to be carried to the lock
                        if (rec.Element("BatteryStatus") == null) rec.Add(new XElement("BatteryStatus", -1));
                    }
                    table(target)[rec.Element(idTag).Value] = rec;
                    return new XElement("Params", new XElement(idTag, rec.Element(idTag).Value));
                case "Delete":
                    string id = idTag == null ? null : (string)p.Element(idTag);
                    if (id == null || !table(target).Remove(id)) throw notFound(target, id);
                    _keys.Remove(id);
                    return new XElement("Params", new XElement(idTag, id));
                case "Read":
                    return target == "SaltoDBAuditTrail" ? auditTrail(p) : list(target, p);
                case "GetRows":
                    if ((string)p.Element("DBEntityName") != "Dataset_encoders") throw new Fault(11, "Element not found");
                    return new XElement("Params", p.Element("DBEntityName"), new XElement("RowList", _encoders.Take((int?)p.Element("MaxRows") ?? 1024)));
                case "Open":
                case "EmergencyOpen":
                case "EmergencyClose":
                case "EndOfEmergency":
                    return new XElement("Params", new XElement("OnlineDoorActionResultList", p.Element("ExtDoorIDList").Elements("ExtDoorID").Select(d =>
                        new XElement("OnlineDoorActionResult", new XElement("DoorID", d.Value), new XElement("ErrorCode", table("SaltoDBDoor").ContainsKey(d.Value) ? 0 : 100)))));
                case "AssignNewKey":
                case "UpdateCurrentKey":
                case "CancelKey":
                    string user = (string)p.Element("ExtUserID"), encoder = (string)p.Element("EncoderID");
                    if (user == null || !table("SaltoDBUser").ContainsKey(user)) throw notFound("SaltoDBUser", user);
                    if (encoder != null && !_encoders.Any(e => (string)e.Element("EncoderID") == encoder)) throw new Fault(400, "Unknown peripheral " + encoder);
                    if (op != "AssignNewKey" && !_keys.Contains(user)) throw new Fault(300, "Unknown key");
                    if (op == "CancelKey") _keys.Remove(user); else _keys.Add(user);
                    return new XElement("Params");
            }
            throw new Fault(502, "Unknown command or function " + name);
        }

        /// <summary>A list read: records from StartingFrom... on, at most MaxCount, EOF when none are left.</summary>
        XElement list(string listName, XElement p)
        {
            string entity = listName.EndsWith("List") ? listName.Substring(0, listName.Length - 4) : listName, idTag;
            if (!Ids.TryGetValue(entity, out idTag)) throw new Fault(502, "Unknown command or function " + listName + ".Read");
            string from = (string)p.Element("StartingFrom" + idTag);
            int max = (int?)p.Element("MaxCount") ?? 1024;
            var rows = table(entity).Where(r => from == null || string.CompareOrdinal(r.Key, from) >= 0).Select(r => new XElement(r.Value)).ToList();
            if (entity == "SaltoDBUser") rows.ForEach(r => r.SetElementValue("CurrentKeyExists", _keys.Contains(r.Element(idTag).Value) ? 1 : 0));
            return new XElement("Params", new XElement(listName, rows.Take(max)), new XElement("EOF", rows.Count <= max ? 1 : 0));
        }

        /// <summary>Entries after FilterExpression's 'EventDateTime > "..."', at most MaxCount; doors by name unless ShowDoorIDAs is 1.</summary>
        XElement auditTrail(XElement p)
        {
            Match m = Regex.Match((string)p.Element("FilterExpression") ?? "", "EventDateTime\\s*>\\s*\"([^\"]+)\"");
            DateTime after = m.Success ? DateTime.ParseExact(m.Groups[1].Value, TimeFormat, CultureInfo.InvariantCulture) : DateTime.MinValue;
            bool byName = (int?)p.Element("ShowDoorIDAs") != 1;
            var events = _audit.Where(a => a.Item1.AddTicks(-a.Item1.Ticks % TimeSpan.TicksPerSecond) > after).Take((int?)p.Element("MaxCount") ?? 32).Select(a =>
            {
                var e = new XElement(a.Item2);
                e.Element("EventID").AddAfterSelf(new XElement("EventDateTime", a.Item1.ToString(TimeFormat, CultureInfo.InvariantCulture)));
                XElement door;
                if (byName && table("SaltoDBDoor").TryGetValue(e.Element("DoorID").Value, out door)) e.SetElementValue("DoorID", door.Element("Name").Value);
                return e;
            });
            return new XElement("Params", new XElement("SaltoDBAuditTrail", events));
        }

        SortedDictionary<string, XElement> table(string entity)
        {
            SortedDictionary<string, XElement> t;
            if (!_db.TryGetValue(entity, out t)) _db[entity] = t = new SortedDictionary<string, XElement>(StringComparer.Ordinal);
            return t;
        }

        static Fault notFound(string entity, string id)
        {
            return entity == "SaltoDBDoor" ? new Fault(100, "Door unknown " + id) : entity == "SaltoDBUser" ? new Fault(200, "User not found " + id) : new Fault(11, "Element not found " + id);
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            var server = new ShipServer(int.Parse(args[0]));
            Console.WriteLine("SHIP on 127.0.0.1:" + server.Port);
            for (string line; (line = Console.ReadLine()) != null;)
                if (line.Trim().Length > 0) server.Execute(line.Trim());
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
