// Stand-in for the access system's REST "Open API" (ExosAuth login, ExosApi logins/persons, sysops periphery and
// commands; Basic auth: login:password for the login, api_key:token after it) and its SignalR 2 hub
// "exosChangeNotifier" over long polling (negotiate needs Basic push_user:push_password).
// Usage: VelrenoServer PORT STORE.json  (store: user, password, api_key, push_user, push_password,
// passageways [{Id, DeviceAddress}], persons [GetPersonOutput2 JSON]).
// stdin: "push JSON" sends broadcastMessage(JSON) to every hub connection. Each call is logged on stdout.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class Server
{
    static JObject _store;
    static readonly Dictionary<string, BlockingCollection<JObject>> _polls = new Dictionary<string, BlockingCollection<JObject>>();
    static readonly HashSet<string> _tokens = new HashSet<string>();
    static int _msgId;

    static void Main(string[] args)
    {
        _store = JObject.Parse(File.ReadAllText(args[1]));
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("listening " + args[0]);
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) if (l.StartsWith("push ")) push(JToken.Parse(l.Substring(5))); }) { IsBackground = true }.Start();
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => { try { serve(client); } catch (Exception ex) { Console.WriteLine("! " + ex.Message); } }) { IsBackground = true }.Start();
        }
    }

    static void serve(TcpClient client)
    {
        var stream = client.GetStream();
        var reader = new StreamReader(stream, new UTF8Encoding(false));
        while (true)
        {
            var line = reader.ReadLine();
            if (string.IsNullOrEmpty(line)) return;
            var parts = line.Split(' ');
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string h;
            while (!string.IsNullOrEmpty(h = reader.ReadLine())) { int c = h.IndexOf(':'); headers[h.Substring(0, c)] = h.Substring(c + 1).Trim(); }
            var body = new char[headers.TryGetValue("Content-Length", out var len) ? int.Parse(len) : 0];
            for (int read = 0; read < body.Length;) read += reader.Read(body, read, body.Length - read);
            var url = new Uri("http://x" + parts[1]);
            var q = url.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split('=')).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p.Length > 1 ? p[1].Replace('+', ' ') : ""));
            var path = Uri.UnescapeDataString(url.AbsolutePath);
            Console.WriteLine($"{parts[0]} {path} {string.Join("&", q.Select(p => p.Key + "=" + p.Value))} {new string(body)}");
            int status = 200;
            JToken reply;
            // Only the long-polling transport is served, and connect with any other transport gets
            // a 404. A real SignalR 2 server also offers WebSockets, server-sent events and
            // forever frame.
            if (path.EndsWith("/signalr/connect") && q["transport"] != "longPolling")
                reply = error(out status, 404, "Transport not supported");
            else if (path.Contains("/signalr/"))
                reply = hub(path, q, headers, new string(body), out status);
            else
                reply = rest(parts[0], path, q, headers, out status);
            var bytes = Encoding.UTF8.GetBytes(reply.Type == JTokenType.String ? (string)reply : reply.ToString(Formatting.None));
            var head = Encoding.ASCII.GetBytes($"HTTP/1.1 {status} X\r\nContent-Type: {(reply.Type == JTokenType.String ? "text/plain" : "application/json")}\r\nContent-Length: {bytes.Length}\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }

    static JToken error(out int status, int code, string text, int errorCode = 0)
    {
        status = code;
        return new JObject { ["ErrorCode"] = errorCode, ["Message"] = text };
    }

    static string[] basic(Dictionary<string, string> headers)
    {
        if (!headers.TryGetValue("Authorization", out var a) || !a.StartsWith("Basic ")) return new[] { "", "" };
        var text = Encoding.UTF8.GetString(Convert.FromBase64String(a.Substring(6)));
        int c = text.IndexOf(':');
        return c < 0 ? new[] { text, "" } : new[] { text.Substring(0, c), text.Substring(c + 1) };
    }

    static int arg(Dictionary<string, string> q, string name, int def) => q.TryGetValue(name, out var v) ? int.Parse(v) : def;

    static JToken rest(string method, string path, Dictionary<string, string> q, Dictionary<string, string> headers, out int status)
    {
        status = 200;
        var auth = basic(headers);
        if (path.EndsWith("/ExosAuth/api/v1.0/login") && method == "POST")
        {
            if (auth[0] != (string)_store["user"] || auth[1] != (string)_store["password"])
                return error(out status, 401, "Invalid user name or password", 300001);
            var token = Guid.NewGuid().ToString();
            lock (_tokens) _tokens.Add(token);
            return token;
        }
        lock (_tokens)
            if (auth[0] != (string)_store["api_key"] || !_tokens.Contains(auth[1]))
                return error(out status, 401, "Expired token or api key", 300008);
        if (path.EndsWith("/v1.0/logins/keepMyLoginAlive")) return new JObject();
        if (path.EndsWith("/v1.0/logins/logoutMyself"))
        {
            lock (_tokens) _tokens.Remove(auth[1]);
            return new JObject();
        }
        if (path.EndsWith("/sysops/v1.0/periphery/statusList") && method == "GET")
        {
            var devices = ((JArray)_store["passageways"] ?? new JArray()).Skip(arg(q, "skip", 0)).Take(arg(q, "take", 100));
            return new JObject { ["Value"] = new JObject { ["Devices"] = new JArray(devices) } };
        }
        if (path.EndsWith("/v1.0/persons") && method == "GET")
            return new JObject { ["Value"] = new JArray(((JArray)_store["persons"] ?? new JArray()).Skip(arg(q, "$skip", 0)).Take(arg(q, "$top", 100))) };
        var seg = path.Split('/');
        if (method == "POST" && seg.Length > 3 && seg[seg.Length - 2] == "command" && path.Contains("/sysops/"))
        {
            string id = seg[seg.Length - 3], command = seg[seg.Length - 1];
            lock (_store)
            {
                var pw = ((JArray)_store["passageways"] ?? new JArray()).Cast<JObject>().FirstOrDefault(p => (string)p["Id"] == id);
                if (pw == null) return error(out status, 404, "Node " + id + " not found", 400001);
                pw["LastCommand"] = command;
            }
            return new JObject { ["Value"] = new JObject { ["Id"] = id, ["Command"] = command }, ["Time"] = DateTime.UtcNow };
        }
        return error(out status, 404, "No such endpoint " + path);
    }

    static JToken hub(string path, Dictionary<string, string> q, Dictionary<string, string> headers, string body, out int status)
    {
        status = 200;
        var op = path.Substring(path.LastIndexOf('/') + 1);
        if (op == "negotiate")
        {
            var auth = basic(headers);
            if (auth[0] != (string)_store["push_user"] || auth[1] != (string)_store["push_password"])
                return error(out status, 401, "Unauthorized");
            return new JObject { ["Url"] = path.Substring(0, path.Length - 10), ["ConnectionToken"] = Guid.NewGuid().ToString("N"), ["ConnectionId"] = Guid.NewGuid().ToString(),
                ["KeepAliveTimeout"] = 20.0, ["DisconnectTimeout"] = 30.0, ["ConnectionTimeout"] = 110.0, ["TryWebSockets"] = false,
                ["ProtocolVersion"] = q.TryGetValue("clientProtocol", out var v) ? v : "1.5", ["TransportConnectTimeout"] = 5.0, ["LongPollDelay"] = 0.0 };
        }
        if (op == "start") return new JObject { ["Response"] = "started" };
        if (op == "connect")
        {
            lock (_polls) _polls[q["connectionToken"]] = new BlockingCollection<JObject>();
            return new JObject { ["C"] = "s-0", ["S"] = 1, ["M"] = new JArray() };
        }
        if (op == "poll")
        {
            BlockingCollection<JObject> queue;
            lock (_polls) _polls.TryGetValue(q["connectionToken"], out queue);
            var msgs = new JArray();
            // A poll with nothing queued returns an empty message list after at most 10 seconds.
            // That is shorter than the 110-second ConnectionTimeout that negotiate advertises,
            // which a real SignalR 2 server holds a long poll open for.
            if (queue != null && queue.TryTake(out var m, 10000)) { msgs.Add(m); while (queue.TryTake(out m)) msgs.Add(m); }
            return new JObject { ["C"] = "d-" + Interlocked.Increment(ref _msgId), ["M"] = msgs };
        }
        if (op == "abort") lock (_polls) _polls.Remove(q["connectionToken"]);
        return new JObject();
    }

    static void push(JToken data)
    {
        lock (_polls)
            foreach (var queue in _polls.Values)
                queue.Add(new JObject { ["H"] = "exosChangeNotifier", ["M"] = "broadcastMessage", ["A"] = new JArray(data) });
    }
}
