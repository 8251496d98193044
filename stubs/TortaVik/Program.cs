// Stand-in for the TortaVik server's console: TortaVik PORT LOGIN PASSWORD, then one command a line:
//   add KIND {json}          add a Device/Door/Schedule/AccessGroup/Department/Employee/Card (prints its token)
//   state KIND TOKEN {json}  change a Device/Door's fields and push its state
//   event {json}             raise an event (EventDetails json)
//   list KIND                print the objects of a kind
//   drop                     end every session
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TortaVik
{
    static class Program
    {
        static void Main(string[] args)
        {
            var server = new Server(int.Parse(args[0]), args[1], args[2]);
            server.Start();
            Console.WriteLine("TortaVik listening on 127.0.0.1:" + args[0]);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    var w = line.Split(new[] { ' ' }, 3);
                    switch (w[0])
                    {
                        case "add": Console.WriteLine(server.Add(w[1], JObject.Parse(w[2]))); break;
                        case "state": var s = w[2].Split(new[] { ' ' }, 2); server.SetState(w[1], int.Parse(s[0]), JObject.Parse(s[1])); break;
                        case "event": server.Raise(JObject.Parse(line.Substring(6))); break;
                        case "list": lock (server.Store) Console.WriteLine(new JArray(server.Store[w[1]]).ToString(Formatting.None)); break;
                        case "drop": server.DropSessions(); break;
                        default: Console.WriteLine("unknown command"); break;
                    }
                }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            }
            server.Stop();
        }
    }
}
