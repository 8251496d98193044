// Stand-in for the TortaVik access-control server: its JSON web API (POST http://127.0.0.1:PORT/json/<Call>)
// over a small in-memory store, and its SignalR 2 hub "myHub" (long polling under /signalr/) that pushes
// device/door states and events to the sessions that invoked subscribe(UserSID), as onMessage(json).
// stdin (see Program.cs) adds objects, changes states and raises events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TortaVik
{
    public class Server
    {
        static readonly string[] Kinds = { "AccessGroup", "Department", "Employee", "Schedule", "Device", "Event", "Image", "Door", "Card" };
        readonly HttpListener _http = new HttpListener();
        readonly string _login, _passwordHash;
        readonly HashSet<string> _sessions = new HashSet<string>();
        readonly Dictionary<string, Client> _clients = new Dictionary<string, Client>();
        int _lastToken;
        static readonly JsonMergeSettings Replace = new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace };

        /// <summary>The objects of each kind, each with its Token.</summary>
        public readonly Dictionary<string, List<JObject>> Store = Kinds.ToDictionary(k => k, k => new List<JObject>());
        /// <summary>Every web API call, as "Name request-json".</summary>
        public readonly List<string> Calls = new List<string>();

        class Client { public string Sid; public readonly List<JToken> Queue = new List<JToken>(); public int Cursor; }

        public Server(int port, string login, string password)
        {
            _login = login;
            _passwordHash = Hash(password);
            _http.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        public static string Hash(string password)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(password)).Select(b => b.ToString("x2")));
        }

        public void Start()
        {
            _http.Start();
            Task.Run(async () =>
            {
                while (_http.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = await _http.GetContextAsync(); } catch (Exception) { return; }
                    Task.Run(() => serve(ctx));
                }
            });
        }

        public void Stop() { _http.Stop(); }

        /// <summary>Whether a hub connection of an open session has subscribed.</summary>
        public bool HasSubscribers { get { lock (_clients) return _clients.Values.Any(c => c.Sid != null && _sessions.Contains(c.Sid)); } }

        /// <summary>Adds an object of a kind under a new token (or the one it names); returns the token.</summary>
        public int Add(string kind, JObject item)
        {
            lock (Store)
            {
                int token = (int?)item["Token"] ?? 0;
                if (token == 0) item["Token"] = token = ++_lastToken;
                _lastToken = Math.Max(_lastToken, token);
                Store[kind].RemoveAll(o => (int)o["Token"] == token);
                Store[kind].Add(item);
                return token;
            }
        }

        public JObject Find(string kind, int token)
        {
            lock (Store) return Store[kind].FirstOrDefault(o => (int)o["Token"] == token);
        }

        /// <summary>Changes fields of a device or door and pushes its new state.</summary>
        public void SetState(string kind, int token, JObject fields)
        {
            var item = Find(kind, token);
            if (item == null) throw new ArgumentException(kind + " " + token + " not found");
            lock (Store) item.Merge(fields, Replace);
            Push(new JObject { { kind, new JArray(item) } });
        }

        /// <summary>Records an event and pushes it.</summary>
        public void Raise(JObject ev)
        {
            ev["Issued"] = DateTime.Now;
            Add("Event", ev);
            Push(new JObject { { "Event", new JArray(ev) } });
        }

        /// <summary>Hands an event response to every subscribed hub connection whose session is still open.</summary>
        public void Push(JObject response)
        {
            var msg = new JObject { { "H", "myHub" }, { "M", "onMessage" }, { "A", new JArray(response.ToString(Formatting.None)) } };
            lock (_clients)
            {
                foreach (var c in _clients.Values.Where(c => c.Sid != null && _sessions.Contains(c.Sid)))
                    c.Queue.Add(msg);
                Monitor.PulseAll(_clients);
            }
        }

        void serve(HttpListenerContext ctx)
        {
            int status = 200;
            string text;
            try
            {
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                string[] path = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
                if (path[0] == "json" && path.Length == 2) text = api(path[1], JObject.Parse(body));
                else if (path[0] == "signalr") text = hub(path.Last(), ctx.Request.QueryString, body);
                else { status = 404; text = "not found"; }
            }
            catch (UnauthorizedAccessException e) { status = 401; text = e.Message; }
            catch (Exception e) { status = 400; text = e.Message; }
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            try { ctx.Response.OutputStream.Write(bytes, 0, bytes.Length); ctx.Response.Close(); } catch (Exception) { }
        }

        string api(string name, JObject req)
        {
            lock (Calls) Calls.Add(name + " " + req.ToString(Formatting.None));
            string sid = (string)req["UserSID"];
            if (name == "Authenticate")
            {
                if ((string)req["UserName"] != _login || (string)req["PasswordHash"] != _passwordHash)
                    return "{}";
                sid = Guid.NewGuid().ToString("N");
                lock (_clients) _sessions.Add(sid);
                return new JObject { { "UserSID", sid } }.ToString();
            }
            lock (_clients)
                if (sid == null || !_sessions.Contains(sid))
                    throw new UnauthorizedAccessException("Session is not valid");
            if (name == "Logout")
            {
                lock (_clients) _sessions.Remove(sid);
                return "{}";
            }
            string kind = Kinds.First(k => name.StartsWith(k));
            string op = name.Substring(kind.Length);
            foreach (var p in new[] { "UserSID", "Language", "ResultTokenRequired" }) req.Remove(p);
            lock (Store)
            {
                var items = Store[kind];
                switch (op)
                {
                    case "GetList":
                    case "GetAll":
                        int start = (int?)req["StartToken"] ?? 0, limit = (int?)req["Limit"] ?? 0;
                        var page = items.Where(o => (int)o["Token"] >= start && filter(o, req, "DeviceToken") && filter(o, req, "UserToken"))
                            .OrderBy(o => (int)o["Token"]).Take(limit > 0 ? limit : int.MaxValue).ToList();
                        return new JObject { { kind, new JArray(page) }, { "NextToken", page.Count > 0 ? (int)page.Last()["Token"] + 1 : 0 } }.ToString();
                    case "GetIntervals":
                        return new JObject { { "Days", get(kind, req["ScheduleToken"])["Days"] } }.ToString();
                    case "GetRules":
                        return new JObject { { "Rules", get(kind, req["AccessGroupToken"])["Rules"] } }.ToString();
                    case "Get":
                        return new JObject { { "ImageBase64", get(kind, req["ImageToken"])["ImageBase64"] } }.ToString();
                    case "Delete":
                        var tokens = req["Tokens"].Values<int>().ToList();
                        items.RemoveAll(o => tokens.Contains((int)o["Token"]));
                        return "{}";
                    case "Set":
                        return new JObject { { "ResultToken", set(kind, req) } }.ToString();
                    case "Upload":
                        foreach (var t in req["Tokens"]) get(kind, t)["UploadProgress"] = 100;
                        return "{}";
                }
            }
            // Door commands: a door by token, or every door.
            var token = (int?)req["Token"];
            List<JObject> doors;
            lock (Store) doors = token.HasValue ? new List<JObject> { get(kind, token) } : Store["Door"].ToList();
            foreach (var door in doors)
            {
                int state = (int?)door["HardwareState"] ?? 0;
                switch (op)
                {
                    case "Lock": case "LockAll": state &= ~6; break;
                    case "Unlock": state = state & ~4 | 2; break;
                    case "Block": case "BlockAll": state = state & ~2 | 4; break;
                    case "AccessIn":
                    case "AccessOut":
                        bool exit = op == "AccessOut";
                        Raise(new JObject { { "Device", new JObject { { "Token", door["DeviceToken"] } } },
                            { "Sender", new JObject { { "Token", door[exit ? "ExitToken" : "EntranceToken"] } } },
                            { "Message", new JObject { { "Code", exit ? 9 : 8 }, { "Name", exit ? "Exit by operator" : "Entry by operator" } } } });
                        continue;
                    default: throw new ArgumentException("Unknown call " + name);
                }
                SetState("Door", (int)door["Token"], new JObject { { "HardwareState", state } });
            }
            return "{}";
        }

        static bool filter(JObject o, JObject req, string field)
        {
            int v = (int?)req[field] ?? 0;
            return v == 0 || (int?)o[field] == v;
        }

        JObject get(string kind, JToken token)
        {
            var item = Find(kind, (int)token);
            if (item == null) throw new ArgumentException(kind + " " + token + " not found");
            return item;
        }

        /// <summary>Creates (token 0) or updates an object; a card is matched by its code, a photo becomes an image.</summary>
        int set(string kind, JObject req)
        {
            int token = (int?)req["Token"] ?? 0;
            if (kind == "Card" && token == 0)
                token = Store[kind].Where(o => (string)o["Code"] == (string)req["Code"]).Select(o => (int)o["Token"]).FirstOrDefault();
            if (kind == "Employee" && (bool?)req["PhotoChanged"] == true)
            {
                string photo = (string)req["PhotoBase64"];
                req["PhotoToken"] = string.IsNullOrEmpty(photo) ? 0 : Add("Image", new JObject { { "ImageBase64", photo } });
            }
            req.Remove("PhotoBase64");
            var item = token != 0 ? Find(kind, token) : null;
            if (item == null && kind == "Device") throw new ArgumentException("Device " + token + " not found");
            if (item == null) token = Add(kind, req);
            else item.Merge(req, Replace);
            // The employee's cards are linked to it.
            foreach (var card in Store["Card"].Where(c => kind == "Employee" && (req["CardTokens"] ?? new JArray()).Values<int>().Contains((int)c["Token"])))
                card["UserToken"] = token;
            return token;
        }

        string hub(string op, System.Collections.Specialized.NameValueCollection query, string body)
        {
            // The reply sets TryWebSockets to false, and only long polling is served below, where
            // a SignalR 2 server also offers WebSockets, server-sent events and forever frame.
            if (op == "negotiate")
                return new JObject { { "Url", "/signalr" }, { "ConnectionToken", Guid.NewGuid().ToString("N") }, { "ConnectionId", Guid.NewGuid().ToString() },
                    { "KeepAliveTimeout", null }, { "DisconnectTimeout", 30.0 }, { "ConnectionTimeout", 110.0 }, { "TryWebSockets", false },
                    { "ProtocolVersion", query["clientProtocol"] }, { "TransportConnectTimeout", 5.0 }, { "LongPollDelay", 0.0 } }.ToString();
            if (query["transport"] != "longPolling")
                throw new ArgumentException("Only longPolling is served");
            string id = query["connectionToken"];
            Client c;
            lock (_clients)
            {
                // The connection token is a random string taken as it is sent, where SignalR 2
                // protects the token and checks it against the connection id and user.
                if (!_clients.TryGetValue(id, out c) && (op == "connect" || op == "reconnect"))
                    _clients[id] = c = new Client();
                if (c == null) throw new ArgumentException("Unknown connection");
                switch (op)
                {
                    case "connect":
                        return "{\"C\":\"0\",\"S\":1,\"M\":[]}";
                    case "start":
                        return "{\"Response\":\"started\"}";
                    case "abort":
                        _clients.Remove(id);
                        return "";
                    case "send":
                        var inv = JObject.Parse(Uri.UnescapeDataString(body.Substring(body.IndexOf('=') + 1).Replace('+', ' ')));
                        string sid = (string)inv["A"][0];
                        if ((string)inv["M"] != "subscribe" || !_sessions.Contains(sid))
                            return new JObject { { "I", inv["I"] }, { "E", "Not subscribed" } }.ToString();
                        c.Sid = sid;
                        return new JObject { { "I", inv["I"] }, { "R", "OK" } }.ToString();
                }
                // poll / reconnect: wait up to 5 s for messages; a connection whose session ended gets an error, which makes the client disconnect.
                DateTime end = DateTime.Now.AddSeconds(5);
                TimeSpan left;
                while (c.Queue.Count == 0 && (left = end - DateTime.Now) > TimeSpan.Zero && _clients.ContainsKey(id) && (c.Sid == null || _sessions.Contains(c.Sid)))
                    Monitor.Wait(_clients, left);
                if (c.Sid != null && !_sessions.Contains(c.Sid))
                    return "{\"E\":\"Session ended\"}";
                var msgs = new JArray(c.Queue);
                c.Queue.Clear();
                return new JObject { { "C", (++c.Cursor).ToString() }, { "M", msgs } }.ToString(Formatting.None);
            }
        }

        /// <summary>Ends every session (a server restart): subscribed hub connections are told to disconnect.</summary>
        public void DropSessions()
        {
            lock (_clients) { _sessions.Clear(); Monitor.PulseAll(_clients); }
        }
    }
}
