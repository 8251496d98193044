// Stands in for the lorvevia key cabinet's GARROLIA web service "QKEY_Service" on 127.0.0.1: SOAP 1.1
// over HTTP (document/literal, namespace http://keyservice.example/GARROLIA_Service/), answering
// GetVersion, StartSession, GetKeyPlaceStatusList, GetKeyStatusList, GetKeyList, GetLogList,
// GetOwnerList, GetOwnerInfo, AddOwner and DelOwner from a small store of key places, keys, owners
// and the event log. Requests need a started session (ParamXML <PARAMETERS SESSION_ID=".."/>) and
// ParamCRC = CRC-32 of DataXML + ParamXML + password; errors answer <ERROR CODE="n"/> (1 session
// expired, 2 no data, 3 CRC not valid).
// Usage: Garrolia PORT [PASSWORD]; stdin lines:
//   place BLOCK PLACE [FIX_KEY ERROR OPTO_SENSOR]   adds or sets a key place (defaults NO 0 ON)
//   key ID NAME BLOCK PLACE                         a key, put back in that place
//   pickup KEY OWNER | putback KEY                  the owner takes the key / it is returned (log KEYEVNT_1 / KEYEVNT_0)
//   event TYPE BLOCK PLACE                          any other log entry (block 0: the cabinet)
//   owner ID LASTNAME                               an owner entered at the cabinet
//   owners | expire                                 prints the owners / ends every session
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace GarroliaStandIn
{
    /// <summary>
    /// One listener thread takes each SOAP request and pulls out the operation name with its
    /// DataXML, ParamXML and ParamCRC fields. It answers under a lock on the service object, which
    /// Execute also takes, so requests and console commands never change the store at the same
    /// time. Each session id maps to a log position: StartSession sets it to the current log
    /// length, and each GetLogList returns only the entries added since that session's last call,
    /// then moves the mark forward. GetVersion and StartSession skip the checksum. Every other
    /// operation checks the CRC first and the session second. A deleted owner stays stored with
    /// DEL_STAT D. GetOwnerInfo hides such an owner, but GetOwnerList still lists it. A picked-up
    /// key carries its owner's name fields until it is put back, and both log entries copy them.
    /// </summary>
    public class QkeyService
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/", Ns = "http://keyservice.example/GARROLIA_Service/";

        readonly HttpListener _listener = new HttpListener();
        readonly string _password;
        readonly List<XElement> _places = new List<XElement>(), _keys = new List<XElement>(), _log = new List<XElement>();
        readonly Dictionary<string, XElement> _owners = new Dictionary<string, XElement>();
        readonly Dictionary<string, int> _sessions = new Dictionary<string, int>();

        public int Port { get; private set; }

        public QkeyService(int port, string password = "")
        {
            Port = port;
            _password = password;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            new Thread(serve) { IsBackground = true }.Start();
        }

        public void Stop() { _listener.Close(); }

        public XElement Owner(string id) { lock (this) return _owners.TryGetValue(id, out var o) ? o : null; }

        void serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext c = _listener.GetContext();
                    XElement op = XDocument.Load(c.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                    string result;
                    lock (this) result = answer(op.Name.LocalName, (string)op.Element(Ns + "DataXML") ?? "", (string)op.Element(Ns + "ParamXML") ?? "", (uint?)op.Element(Ns + "ParamCRC"));
                    byte[] body = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                        new XElement(Ns + (op.Name.LocalName + "Response"), new XElement(Ns + (op.Name.LocalName + "Result"), result)))).ToString());
                    c.Response.ContentType = "text/xml; charset=utf-8";
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) { }
        }

        static uint crc32(string text)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(text))
            {
                crc ^= b;
                for (int i = 0; i < 8; i++) crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
            }
            return ~crc;
        }

        static string error(int code) { return new XElement("ERROR", new XAttribute("CODE", code)).ToString(); }

        static string root(string name, IEnumerable<XElement> items) { return new XElement(name, items).ToString(); }

        string answer(string op, string data, string param, uint? crc)
        {
            if (op == "GetVersion") return "GARROLIA stand-in 1.0";
            if (op == "StartSession") { string s = Guid.NewGuid().ToString("N"); _sessions[s] = _log.Count; return s; }
            if (crc != crc32(data + param + _password)) return error(3);
            string session = param == "" ? null : (string)XElement.Parse(param).Attribute("SESSION_ID");
            if (session == null || !_sessions.ContainsKey(session)) return error(1);
            string ownerId = data == "" ? null : (string)XElement.Parse(data).Attribute("OWNER_ID");
            switch (op)
            {
                case "GetKeyPlaceStatusList": return root("ROOT", _places);
                case "GetKeyList": return root("ROOT", _keys.Select(k => new XElement("KEY", k.Attribute("KEY_ID"), k.Attribute("KEY_NAME"))));
                case "GetKeyStatusList": return root("ROOT", _keys.Select(k => new XElement("KEY", k.Attributes().Where(a => a.Name != "KEY_NAME"))));
                case "GetLogList":
                    int from = _sessions[session];
                    _sessions[session] = _log.Count;
                    return root("ROOT", _log.Skip(from));
                case "GetOwnerList": return root("OWNERS", _owners.Values.Select(o => new XElement("OWNER", o.Attributes())));
                case "GetOwnerInfo": return ownerId != null && _owners.ContainsKey(ownerId) && (string)_owners[ownerId].Attribute("DEL_STAT") == "A" ? _owners[ownerId].ToString() : error(2);
                case "AddOwner":
                    XElement owner = XElement.Parse(data);
                    owner.SetAttributeValue("DEL_STAT", "A");
                    _owners[ownerId] = owner;
                    return new XElement("SUCCESSFUL", new XAttribute("OWNER_ID", ownerId)).ToString();
                case "DelOwner":
                    if (ownerId == null || !_owners.ContainsKey(ownerId)) return error(2);
                    _owners[ownerId].SetAttributeValue("DEL_STAT", "D");
                    return new XElement("SUCCESSFUL", new XAttribute("OWNER_ID", ownerId)).ToString();
                default: return error(0);
            }
        }

        XElement place(string block, string number)
        {
            XElement p = _places.FirstOrDefault(x => (string)x.Attribute("BLOCK") == block && (string)x.Attribute("KEYPLACE") == number);
            if (p == null)
                _places.Add(p = new XElement("KEYPLACE", new XAttribute("BLOCK", block), new XAttribute("KEYPLACE", number), new XAttribute("KEY_ID", ""),
                    new XAttribute("KEY_NAME", ""), new XAttribute("FIX_KEY", "NO"), new XAttribute("ERROR", 0), new XAttribute("OPTO_SENSOR", "ON")));
            return p;
        }

        static readonly string[] People = { "OWNER_ID", "FIRSTNAME", "MIDNAME", "LASTNAME" };

        void log(string type, string block, string number, XElement key = null)
        {
            string now = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            var entry = new XElement("LOG", new XAttribute("LOG_TYP", type), new XAttribute("GID", _log.Count + 1), new XAttribute("LOG_NUM", _log.Count + 1),
                new XAttribute("BLOCK", block), new XAttribute("KEYPLACE", number), new XAttribute("DATE_K", now), new XAttribute("DATE_E", now));
            if (key != null) entry.Add(key.Attributes().Where(a => a.Name == "KEY_ID" || a.Name == "KEY_NAME" || People.Contains(a.Name.LocalName)));
            _log.Add(entry);
        }

        /// <summary>One stdin command (see the top of the file); returns what it prints.</summary>
        public string Execute(string line)
        {
            string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            lock (this)
            {
                XElement key = a.Length > 1 ? _keys.FirstOrDefault(k => (string)k.Attribute("KEY_ID") == a[1]) : null;
                XElement home = key == null ? null : place((string)key.Attribute("BLOCK"), (string)key.Attribute("KEYPLACE"));
                switch (a[0])
                {
                    case "place":
                        XElement p = place(a[1], a[2]);
                        if (a.Length > 5) { p.SetAttributeValue("FIX_KEY", a[3]); p.SetAttributeValue("ERROR", a[4]); p.SetAttributeValue("OPTO_SENSOR", a[5]); }
                        break;
                    case "key":
                        _keys.Add(key = new XElement("KEY", new XAttribute("KEY_ID", a[1]), new XAttribute("KEY_NAME", a[2]), new XAttribute("STATE", "PUT BACK"),
                            new XAttribute("BLOCK", a[3]), new XAttribute("KEYPLACE", a[4])));
                        place(a[3], a[4]).SetAttributeValue("KEY_ID", a[1]);
                        place(a[3], a[4]).SetAttributeValue("KEY_NAME", a[2]);
                        break;
                    case "pickup":
                        XElement owner = Owner(a[2]);
                        foreach (string n in People) key.SetAttributeValue(n, n == "OWNER_ID" ? a[2] : (string)owner?.Attribute(n) ?? "");
                        key.SetAttributeValue("STATE", "PICKED UP");
                        home.SetAttributeValue("KEY_ID", "");
                        home.SetAttributeValue("KEY_NAME", "");
                        log("KEYEVNT_1", (string)home.Attribute("BLOCK"), (string)home.Attribute("KEYPLACE"), key);
                        break;
                    case "putback":
                        key.SetAttributeValue("STATE", "PUT BACK");
                        home.SetAttributeValue("KEY_ID", a[1]);
                        home.SetAttributeValue("KEY_NAME", (string)key.Attribute("KEY_NAME"));
                        log("KEYEVNT_0", (string)home.Attribute("BLOCK"), (string)home.Attribute("KEYPLACE"), key);
                        foreach (string n in People) key.SetAttributeValue(n, null);
                        break;
                    case "event": log(a[1], a[2], a[3]); break;
                    case "owner": _owners[a[1]] = new XElement("OWNER", new XAttribute("OWNER_ID", a[1]), new XAttribute("LASTNAME", a[2]), new XAttribute("DEL_STAT", "A")); break;
                    case "expire": _sessions.Clear(); break;
                    case "owners": return string.Join(Environment.NewLine, _owners.Values);
                }
            }
            return string.Empty;
        }

        static void Main(string[] args)
        {
            var service = new QkeyService(int.Parse(args[0]), args.Length > 1 ? args[1] : "");
            Console.WriteLine("QKEY_Service on http://127.0.0.1:" + service.Port + "/QKEY_Service.asmx");
            for (string line; (line = Console.ReadLine()) != null;)
                try { if (line.Trim().Length > 0) Console.WriteLine(service.Execute(line.Trim())); }
                catch (Exception e) { Console.WriteLine("? " + e.Message); }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
