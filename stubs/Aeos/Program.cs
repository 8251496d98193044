// Stand-in for the AEOS server: the SOAP web service over HTTPS (Soap.cs) and the event socket, a line-based
// text protocol (login, subscribeEvents, getDevices, getServices, execute, ...) that also pushes events.
// Usage: AeosServer <soap port> <socket port> <login> <pass>. The HTTPS certificate is Mono's HttpListener one
// for the port (~/.config/.mono/httplistener/<port>.cer/.pvk). stdin lines set up the site and raise events:
//   device <key>:<model name>          controller for getDevices()
//   door <id> <name> <type> <entranceId> <ctrlKey>   access point (web service) and its service (getServices())
//   entrance <id> <name> <description> | group <id> <name> <description> <entranceId,...> | idtype <id>
//   ge <service key> <code> [badge] [carrier] [direction 0|1|2]   Event:GE line to subscribed clients
//   raw <line>                          any line to the clients
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading;
using JalmeMex.run;

namespace AeosServer
{
    public static class Program
    {
        private static readonly Store store = new Store();
        private static readonly List<Socket> subscribers = new List<Socket>();
        private static readonly Dictionary<string, string> doorState = new Dictionary<string, string>();
        private static string login, pass;
        private static int eventNo;

        public static void Main(string[] args)
        {
            login = args[2];
            pass = args[3];
            var host = new ServiceHost(new Soap(store));
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport) { MaxReceivedMessageSize = int.MaxValue };
            host.AddServiceEndpoint(typeof(IAnyMessage), binding, $"https://127.0.0.1:{args[0]}/aeosws");
            host.Open();
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[1]));
            listener.Start();
            new Thread(() => { while (true) { var s = listener.AcceptSocket(); new Thread(() => serve(s)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
            Console.WriteLine("READY");
            string line;
            while ((line = Console.ReadLine()) != null) command(line.Trim());
            host.Close();
        }

        private static void command(string line)
        {
            var a = line.Split(' ');
            lock (store)
                switch (a[0])
                {
                    case "device": store.Devices.Add(a[1] + (a.Length > 2 ? " " + a[2] : "")); break;
                    case "door":
                        store.AccessPoints.Add(new AccessPointInfo { Id = long.Parse(a[1]), Name = a[2], Type = a[3], EntranceId = long.Parse(a[4]) });
                        store.Services.Add($"{a[5]}:{a[2]}=AccessPoint");
                        break;
                    case "entrance": store.Entrances.Add(new EntranceInfo { Id = long.Parse(a[1]), Name = a[2], Description = a[3] }); break;
                    case "group":
                        store.Groups.Add(new EntranceGroupInfo { Id = long.Parse(a[1]), Name = a[2], Description = a[3], UnitOfAuthType = "OnLine", EntranceIdList = a[4].Split(',').Select(long.Parse).ToArray() });
                        break;
                    case "idtype": store.IdentifierTypes.Add(new IdentifierTypeInfo { Id = long.Parse(a[1]) }); break;
                    case "ge":
                        var now = DateTime.UtcNow;
                        push($"Event:GE|{++eventNo}|aeos|210|{a[1]}|{a[2]}|{now:yyyyMMdd}|{now:HHmmss}|{(a.Length > 3 ? a[3] : "")}|{(a.Length > 4 ? a[4] : "")}||{(a.Length > 5 ? a[5] : "0")}|");
                        break;
                    case "raw": push(line.Substring(4)); break;
                }
        }

        private static void push(string text)
        {
            lock (subscribers) foreach (var s in subscribers) send(s, text + "\n");
        }

        private static void send(Socket s, string text)
        {
            try { lock (s) s.Send(Encoding.UTF8.GetBytes(text)); } catch (Exception) { }
        }

        /// <summary>One socket client: each line is a command; lines the client echoes back are acknowledgements.</summary>
        private static void serve(Socket s)
        {
            send(s, "AEOS event server\n");
            bool logged = false;
            var reader = new StreamReader(new NetworkStream(s), Encoding.UTF8);
            string line;
            try
            {
                while ((line = reader.ReadLine()) != null)
                {
                    Console.WriteLine("SOCKET " + line);
                    var m = System.Text.RegularExpressions.Regex.Match(line, @"^(\w+)\((.*)\);?$");
                    if (!m.Success) continue;
                    var args = m.Groups[2].Value.Split(',').Select(x => x.Trim().Trim('"')).ToArray();
                    string cmd = m.Groups[1].Value;
                    if (cmd == "login") { logged = args.Length == 2 && args[0] == login && args[1] == pass; send(s, $"Response:{(logged ? "true" : "false")};\n"); continue; }
                    if (cmd == "logout") break;
                    if (!logged) { send(s, "Response:NotLoggedInException;\n"); continue; }
                    switch (cmd)
                    {
                        case "subscribeEvents":
                            send(s, "Response:true;\n");
                            Thread.Sleep(200);
                            send(s, "Response:acknowledgement=on;\n");
                            lock (subscribers) subscribers.Add(s);
                            break;
                        case "unsubscribeEvents":
                            lock (subscribers) subscribers.Remove(s);
                            send(s, "Response:true;\n");
                            break;
                        case "getDevices": lock (store) send(s, "Response:" + string.Join(",", store.Devices.Select(d => $"\"{d}\"")) + ";\r\n"); break;
                        case "getServices": lock (store) send(s, "Response:" + string.Join(",", store.Services.Select(d => $"\"{d}\"")) + ";\r\n"); break;
                        case "execute":
                            string state;
                            lock (doorState) doorState.TryGetValue(args[1], out state);
                            if (args[0].StartsWith("is")) { send(s, $"Response:{(("is" + state) == args[0]).ToString().ToLower()};\n"); break; }
                            lock (doorState) doorState[args[1]] = args[0] == "lock" ? "Locked" : args[0] == "unlock" ? "Unlocked" : "Normal";
                            send(s, "Response:true;\n");
                            break;
                        default: send(s, "Response:true;\n"); break;
                    }
                }
            }
            catch (Exception) { }
            lock (subscribers) subscribers.Remove(s);
            s.Close();
        }
    }
}
