// Stand-in for the access-control server (REST "openaccess" API over HTTPS and its SignalR 2 event hub "Outbound").
// The hub speaks SignalR 2 over long polling (the client falls back to it when server-sent events are refused).
// Usage: ElrevexServer PORT STORE.json   (store: {"TypeName":[{prop:value,...},...]}; "user"/"password" accepted logins)
// stdin: "event {json}" pushes OnBusinessEventReceived to every hub connection; "hold" makes refused logins wait for "release".
// Each call is logged on stdout, and a hold as "holding refusals".
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

static class Server
{
    static JObject _store;
    static readonly Dictionary<string, BlockingQueue> _polls = new Dictionary<string, BlockingQueue>();
    class BlockingQueue : System.Collections.Concurrent.BlockingCollection<JObject> { }
    static int _subId, _msgId;
    static readonly HashSet<string> _tokens = new HashSet<string>();
    static readonly ManualResetEventSlim _refusals = new ManualResetEventSlim(true);

    static void Main(string[] args)
    {
        _store = JObject.Parse(File.ReadAllText(args[1]));
        var cert = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "elrevex.pfx"), "");
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("listening " + args[0]);
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) if (l.StartsWith("event ")) push("OnBusinessEventReceived", JObject.Parse(l.Substring(6)));
            else if (l == "hold") { _refusals.Reset(); Console.WriteLine("holding refusals"); } else if (l == "release") _refusals.Set(); }) { IsBackground = true }.Start();
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => { try { serve(client, cert); } catch (Exception ex) { Console.WriteLine("! " + ex.Message); } }) { IsBackground = true }.Start();
        }
    }

    static void serve(TcpClient client, X509Certificate2 cert)
    {
        var ssl = new SslStream(client.GetStream());
        ssl.AuthenticateAsServer(cert, false, System.Security.Authentication.SslProtocols.Tls12, false);
        var reader = new StreamReader(ssl, new UTF8Encoding(false));
        var writer = new StreamWriter(ssl, new UTF8Encoding(false)) { NewLine = "\r\n" };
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
            var url = new Uri("https://x" + parts[1]);
            var q = url.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split('=')).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p.Length > 1 ? p[1].Replace('+', ' ') : ""));
            var path = url.AbsolutePath;
            Console.WriteLine($"{parts[0]} {path} {string.Join("&", q.Select(p => p.Key + "=" + p.Value))} {new string(body)}");
            // A SignalR 2 server also accepts the webSockets and serverSentEvents transports on
            // connect, but this stub answers 404 to every transport except longPolling, so a
            // client must fall back to long polling before it receives events.
            if (path.EndsWith("/signalr/connect") && q["transport"] != "longPolling")
            {
                writer.Write("HTTP/1.1 404 X\r\nContent-Length: 0\r\n\r\n");
                writer.Flush();
                continue;
            }
            int status = 200;
            JToken reply;
            try { reply = path.Contains("/signalr/") ? hub(path, q, new string(body)) : rest(parts[0], path, q, headers, new string(body), out status); }
            catch (Exception ex) { status = 400; reply = new JObject { ["error"] = new JObject { ["code"] = "system.bad_request", ["message"] = ex.Message } }; }
            var bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            writer.Write($"HTTP/1.1 {status} X\r\nContent-Type: application/json\r\nContent-Length: {bytes.Length}\r\n\r\n");
            writer.Flush();
            ssl.Write(bytes);
            ssl.Flush();
        }
    }

    static JToken error(out int status, int code, string text) { status = code; return new JObject { ["error"] = new JObject { ["code"] = "system.error", ["message"] = text } }; }

    static JArray type(string name) => (JArray)_store.Properties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))?.Value;

    static JToken rest(string method, string path, Dictionary<string, string> q, Dictionary<string, string> headers, string body, out int status)
    {
        status = 200;
        var op = path.Substring(path.LastIndexOf('/') + 1);
        var input = body.Length > 0 ? JObject.Parse(body) : new JObject();
        if (op == "authentication")
        {
            if ((string)input["user_name"] != (string)_store["user"] || (string)input["password"] != (string)_store["password"])
            {
                _refusals.Wait();
                return error(out status, 401, "Invalid credentials");
            }
            var token = Guid.NewGuid().ToString("N");
            lock (_tokens) _tokens.Add(token);
            return new JObject { ["session_token"] = token };
        }
        lock (_tokens)
            if (!headers.TryGetValue("Session-Token", out var t) || !_tokens.Contains(t))
                return error(out status, 401, "Invalid session");
        if (op == "count")
            return new JObject { ["total_items"] = type(q["type_name"])?.Count ?? 0 };
        if (op == "instances" && method == "GET")
        {
            var items = (type(q["type_name"]) ?? new JArray()).Cast<JObject>().ToList();
            int size = 2, page = q.TryGetValue("page_number", out var p) ? int.Parse(p) : 1;
            return new JObject { ["page_number"] = page, ["page_size"] = size, ["total_items"] = items.Count, ["total_pages"] = Math.Max(1, (items.Count + size - 1) / size),
                ["item_list"] = new JArray(items.Skip((page - 1) * size).Take(size).Select(i => new JObject { ["property_value_map"] = i })) };
        }
        if (op == "execute_method")
        {
            var props = input["property_value_map"] as JObject ?? new JObject();
            lock (_store)
            {
                var inst = (type(q["type_name"]) ?? new JArray()).Cast<JObject>().FirstOrDefault(i => props.Properties().All(pp => JToken.DeepEquals(i[pp.Name], pp.Value)));
                if (inst == null) return error(out status, 404, $"c:\\src\\wmi.cpp(12): {q["type_name"]} instance not found");
                long st = (long?)inst["Status"] ?? 0;
                switch (q["method_name"])
                {
                    case "GetHardwareStatus": return new JObject { ["out_parameter_value_map"] = new JObject { ["Status"] = st } };
                    case "Activate": inst["Status"] = 1; break;
                    case "Deactivate": inst["Status"] = 0; break;
                    case "Mask": inst["Status"] = st | 0x100; break;
                    case "Unmask": inst["Status"] = st & ~0x100L; break;
                    default: if (input["in_parameter_value_map"] is JObject inp) inst.Merge(inp); break;
                }
                inst["LastMethod"] = q["method_name"];
                return new JObject { ["out_parameter_value_map"] = new JObject() };
            }
        }
        return error(out status, 404, "No such endpoint " + path);
    }

    static JToken hub(string path, Dictionary<string, string> q, string body)
    {
        var op = path.Substring(path.LastIndexOf('/') + 1);
        // A SignalR 2 server sets TryWebSockets by whether web sockets are available, but this
        // stub always sends false, so clients never try them; KeepAliveTimeout is always null,
        // which clients read as keep-alive being turned off.
        if (op == "negotiate")
            return new JObject { ["Url"] = path.Substring(0, path.Length - 10), ["ConnectionToken"] = Guid.NewGuid().ToString("N"), ["ConnectionId"] = Guid.NewGuid().ToString(),
                ["KeepAliveTimeout"] = null, ["DisconnectTimeout"] = 30.0, ["ConnectionTimeout"] = 110.0, ["TryWebSockets"] = false,
                ["ProtocolVersion"] = q["clientProtocol"], ["TransportConnectTimeout"] = 5.0, ["LongPollDelay"] = 0.0 };
        if (op == "start") return new JObject { ["Response"] = "started" };
        if (op == "connect")
        {
            lock (_polls) _polls[q["connectionToken"]] = new BlockingQueue();
            return new JObject { ["C"] = "s-0", ["S"] = 1, ["M"] = new JArray() };
        }
        if (op == "poll")
        {
            BlockingQueue queue;
            lock (_polls) _polls.TryGetValue(q["connectionToken"], out queue);
            var msgs = new JArray();
            // A SignalR 2 server holds an empty poll for up to the negotiated ConnectionTimeout
            // (110 s here), but this stub returns an empty message list after 10 s, so idle
            // clients poll again more often.
            if (queue != null && queue.TryTake(out var m, 10000)) { msgs.Add(m); while (queue.TryTake(out m)) msgs.Add(m); }
            return new JObject { ["C"] = "d-" + Interlocked.Increment(ref _msgId), ["M"] = msgs };
        }
        if (op != "send") return new JObject();
        var call = JObject.Parse(Uri.UnescapeDataString(body.Substring(5).Replace('+', ' ')));
        var args = (JArray)call["A"];
        switch ((string)call["M"])
        {
            case "CreateSubscription":
                return new JObject { ["I"] = call["I"], ["R"] = new JObject { ["id"] = Interlocked.Increment(ref _subId), ["description"] = args[1]["description"], ["created_date"] = DateTime.UtcNow } };
            case "ModifySubscription":
                if ((int)args[1]["id"] > _subId)
                    return new JObject { ["I"] = call["I"], ["E"] = "The event subscription does not exist.", ["H"] = true, ["D"] = new JObject { ["code"] = "system.not_found" } };
                return new JObject { ["I"] = call["I"], ["R"] = new JObject { ["id"] = args[1]["id"], ["description"] = args[1]["description"], ["created_date"] = DateTime.UtcNow } };
            default:
                return new JObject { ["I"] = call["I"] };
        }
    }

    static void push(string method, JObject data)
    {
        lock (_polls)
            foreach (var queue in _polls.Values)
                queue.Add(new JObject { ["H"] = "Outbound", ["M"] = method, ["A"] = new JArray(data) });
    }
}
