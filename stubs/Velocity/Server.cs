// Stands in for the Velocity server and its database, for the SDK stand-in (Adapter.cs). Listens on 127.0.0.1
// only. It keeps controllers, doors and readers and the active alarms; it refuses any licence key and any other
// database name, answers the SDK's reads, records door commands, and pushes alarms, transactions and external
// events to the connected SDK clients. It does not speak the SQL Server protocol (a connection that opens with
// anything but an SDK request is closed).
// Usage: VelocityAdapter PORT DATABASE [STORE]; store and stdin lines (ids are numbers, text runs to the end):
//   controller ID ADDRESS NAME | door ID CTRL ADDRESS NAME | reader ID CTRL ADDRESS NAME | remove KIND ID
//   alarm ADDRESS EVENTID TEXT | secure ALARMID | clear ALARMID OPERATOR WORKSTATION | ack ALARMID OPERATOR WORKSTATION
//   transaction ADDRESS EVENTID CARD TEXT | external ADDRESS EVENTID TEXT | drop (closes the SDK connections)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace VelocityStandIn
{
    public class VelocityDb
    {
        private readonly TcpListener _listener;
        private readonly string _database;
        private readonly List<StreamWriter> _clients = new List<StreamWriter>();
        // kind, id, controller id, address, name
        private readonly List<string[]> _devices = new List<string[]>();
        // alarm id -> address, event id, text, acknowledged
        private readonly Dictionary<int, string[]> _alarms = new Dictionary<int, string[]>();
        private int _lastAlarm;

        public VelocityDb(int port, string database)
        {
            _database = database;
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(() => { try { while (true) { var c = _listener.AcceptTcpClient(); new Thread(() => serve(c)) { IsBackground = true }.Start(); } } catch (Exception) { } }) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }
        public int ClientCount { get { lock (_clients) return _clients.Count; } }
        /// <summary>The SDK requests received, in order.</summary>
        public readonly List<string> Requests = new List<string>();

        public void Stop() { _listener.Stop(); Execute("drop"); }

        /// <summary>One store or event line; returns what was done.</summary>
        public string Execute(string line)
        {
            string[] a = line.Trim().Split(new[] { ' ' }, 2);
            string rest = a.Length > 1 ? a[1] : string.Empty;
            lock (_alarms)
            {
                string[] f;
                switch (a[0])
                {
                    case "controller":
                        f = rest.Split(new[] { ' ' }, 3);
                        return store(new[] { a[0], f[0], f[0], f[1], f[2] });
                    case "door":
                    case "reader":
                        f = rest.Split(new[] { ' ' }, 4);
                        return store(new[] { a[0], f[0], f[1], f[2], f[3] });
                    case "remove":
                        f = rest.Split(' ');
                        return "removed " + _devices.RemoveAll(d => d[0] == f[0] && d[1] == f[1]);
                    case "alarm":
                        f = rest.Split(new[] { ' ' }, 3);
                        _alarms[++_lastAlarm] = new[] { f[0], f[1], f[2], "0" };
                        push("AlarmActive", f[0], _lastAlarm, f[1], f[2], string.Empty);
                        return "alarm " + _lastAlarm;
                    case "secure":
                        f = alarm(rest);
                        if (f == null) return "no alarm " + rest;
                        push("AlarmSecured", f[0], int.Parse(rest), f[1], f[2], rest + "," + f[2]);
                        return "secured " + rest;
                    case "clear":
                    case "ack":
                        f = rest.Split(' ');
                        string[] al = alarm(f[0]);
                        if (al == null || f.Length < 3) return "no alarm " + f[0];
                        if (a[0] == "clear") _alarms.Remove(int.Parse(f[0])); else al[3] = "1";
                        push(a[0] == "clear" ? "AlarmCleared" : "AlarmAcknowledged", al[0], int.Parse(f[0]), "0", f[1], f[2]);
                        return a[0] + " " + f[0];
                    case "transaction":
                        f = rest.Split(new[] { ' ' }, 4);
                        push("SystemTransaction", f[0], 0, f[1], f[3], f[2]);
                        return "transaction " + f[1];
                    case "external":
                        f = rest.Split(new[] { ' ' }, 3);
                        push("ExternalEvent", f[0], 0, f[1], f[2], string.Empty);
                        return "external " + f[1];
                    case "drop":
                        lock (_clients) { _clients.ForEach(c => c.BaseStream.Close()); _clients.Clear(); }
                        return "dropped";
                }
            }
            return "unknown: " + line;
        }

        private string store(string[] device)
        {
            int.Parse(device[1]);
            int.Parse(device[2]);
            _devices.RemoveAll(d => d[0] == device[0] && d[1] == device[1]);
            _devices.Add(device);
            return device[0] + " " + device[1];
        }

        private string[] alarm(string id)
        {
            string[] a;
            return _alarms.TryGetValue(int.TryParse(id, out int n) ? n : 0, out a) ? a : null;
        }

        private void push(string kind, string address, int alarmId, string eventId, string text, string extra)
        {
            int.Parse(eventId);
            string line = string.Join("\t", "EV", kind, address, alarmId, eventId, DateTime.Now.Ticks, text, extra);
            lock (_clients) foreach (var c in _clients) lock (c) c.WriteLine(line);
        }

        /// <summary>The reply to one SDK request: first line "OK..." or the failure text.</summary>
        private List<string> answer(string[] r, ref bool keep)
        {
            lock (_alarms)
            {
                switch (r[0])
                {
                    case "CONNECT":
                        if (r[2].Length > 0) return new List<string> { "License key not accepted" };
                        if (r[1] != _database) return new List<string> { string.Format("Cannot open database \"{0}\" requested by the login.", r[1]) };
                        keep = true;
                        return new List<string> { "OK" };
                    case "LIST":
                        return new[] { "OK" }.Concat(_devices.Where(d => d[0] == r[1]).Select(d => string.Join("\t", d.Skip(1)))).ToList();
                    case "ACK":
                        string[] al = alarm(r[1]);
                        if (al == null || al[3] == "1") return new List<string> { "Alarm " + r[1] + " is not active or already acknowledged" };
                        al[3] = "1";
                        push("AlarmAcknowledged", al[0], int.Parse(r[1]), "1", "SDK", "127.0.0.1");
                        return new List<string> { "OK" };
                    case "DOOR":
                        if (!_devices.Any(d => d[0] == "door" && d[1] == r[2])) return new List<string> { "Door " + r[2] + " not found" };
                        return new List<string> { "OK: door " + r[2] + " " + r[1] };
                }
                return new List<string> { "Unknown request " + r[0] };
            }
        }

        private void serve(TcpClient c)
        {
            var stream = c.GetStream();
            var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
            try
            {
                if (stream.ReadByte() != 'C') return;
                var reader = new StreamReader(stream, Encoding.UTF8);
                for (string l = "C" + reader.ReadLine(); l != "C"; l = reader.ReadLine() ?? "C")
                {
                    Console.WriteLine("sdk: " + l);
                    lock (Requests) Requests.Add(l);
                    bool keep = false;
                    List<string> reply = answer(l.Split('\t'), ref keep);
                    Console.WriteLine("    " + reply[0]);
                    lock (_clients) lock (writer) { if (keep) _clients.Add(writer); reply.ForEach(writer.WriteLine); writer.WriteLine("."); }
                    if (!keep && l.StartsWith("CONNECT")) return;
                }
            }
            catch (Exception) { }
            finally { lock (_clients) _clients.Remove(writer); c.Close(); }
        }

        public static void Main(string[] args)
        {
            var db = new VelocityDb(int.Parse(args[0]), args[1]);
            Console.WriteLine("Velocity server on 127.0.0.1:" + db.Port + ", database " + args[1]);
            if (args.Length > 2)
                foreach (string line in File.ReadAllLines(args[2]))
                    if (line.Trim().Length > 0 && !line.StartsWith("#")) Console.WriteLine(db.Execute(line));
            for (string line; (line = Console.ReadLine()) != null;)
                if (line.Trim().Length > 0)
                    try { Console.WriteLine(db.Execute(line)); } catch (Exception e) { Console.WriteLine("bad line: " + e.Message); }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
