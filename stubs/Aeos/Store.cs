// Stand-in for the AEOS server's data: the employees, templates and day/time schedules the web service adds,
// changes, removes and finds, and the site (controllers, access points, entrances, groups) set up from stdin.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using JalmeMex.run;

namespace AeosServer
{
    public class Store
    {
        private long _next = 1000;
        // "Employee", "Template", "DayTimeSchedule" -> items
        private readonly Dictionary<string, List<object>> _tables = new Dictionary<string, List<object>>
        {
            { "Employee", new List<object>() }, { "Template", new List<object>() }, { "DayTimeSchedule", new List<object>() }
        };
        public readonly List<AccessPointInfo> AccessPoints = new List<AccessPointInfo>();
        public readonly List<EntranceInfo> Entrances = new List<EntranceInfo>();
        public readonly List<EntranceGroupInfo> Groups = new List<EntranceGroupInfo>();
        public readonly List<IdentifierTypeInfo> IdentifierTypes = new List<IdentifierTypeInfo>();
        public readonly List<string> Devices = new List<string>(), Services = new List<string>();
        public readonly Dictionary<long, long> Photos = new Dictionary<long, long>();

        private static object Get(object o, string f) => o?.GetType().GetField(f)?.GetValue(o);

        /// <summary>Answers one web-service call; prints "SOAP op detail" for each.</summary>
        public object Handle(string op, object arg)
        {
            lock (this)
            {
                object result = handle(op, arg);
                Console.WriteLine($"SOAP {op} {describe(arg)}");
                return result;
            }
        }

        private object handle(string op, object arg)
        {
            switch (op)
            {
                case "findAccessPoint": return AccessPoints;
                case "findEntrance": return Entrances;
                case "findEntranceGroup":
                    var eg = ((EntranceGroupSearchInfo)arg).EntranceGroupInfo;
                    return Groups.Where(g => eg?.UnitOfAuthType == null || g.UnitOfAuthType == eg.UnitOfAuthType).ToList();
                case "findIdentifierType": return IdentifierTypes;
                case "findEmployee":
                    return find("Employee", Get(arg, "EmployeeInfo")).Cast<EmployeeInfo>().Select(e => new EmployeeInfoComplete
                    {
                        EmployeeInfo = e,
                        FirstPhoto = Photos.TryGetValue(e.Id, out var photo) ? new CarrierImageInfo { Id = photo } : null
                    }).ToList();
                case "findTemplate": return find("Template", Get(arg, "TemplateInfo"));
                case "findDayTimeSchedule": return find("DayTimeSchedule", arg);
                case "assignToken":
                    var token = (CarrierIdentifierData)arg;
                    if (!_tables["Employee"].Any(e => (long)Get(e, "Id") == token.CarrierId)) throw new FaultException("NotFoundException: carrier");
                    return new IdentifierInfo();
                case "changeCarrierProfile": return arg;
                case "addCarrierImage":
                    var add = (CarrierImageAdd)arg;
                    Photos[add.CarrierId] = ++_next;
                    return new CarrierImageInfo { Id = _next };
                case "removeCarrierImage":
                    var rm = (CarrierImageRemove)arg;
                    if (!Photos.TryGetValue(rm.CarrierId, out var id) || id != rm.ImageId) throw new FaultException("NotFoundException: image");
                    Photos.Remove(rm.CarrierId);
                    return new CarrierImageInfo { Id = id };
                case "confirmAccessPoints":
                    var ap = ((UnconfirmedAccessPointSearchInfo)arg).AccessPointInfo;
                    return AccessPoints.Where(a => a.Name == ap?.Name && a.Type == ap?.Type).ToList();
            }
            string verb = new[] { "add", "change", "remove" }.FirstOrDefault(op.StartsWith);
            if (verb == null || !_tables.TryGetValue(op.Substring(verb.Length), out var table))
                throw new FaultException("NotSupportedException: " + op);
            if (verb == "remove")
            {
                int n = table.RemoveAll(x => (long)Get(x, "Id") == (long)arg);
                if (n == 0) throw new FaultException("NotFoundException: " + arg);
                return arg;
            }
            string name = (string)Get(arg, "Name");
            if (verb == "add")
            {
                if (name != null && table.Any(x => (string)Get(x, "Name") == name)) throw new FaultException("NotUniqueException: " + name);
                arg.GetType().GetField("Id").SetValue(arg, ++_next);
                arg.GetType().GetField("IdSpecified")?.SetValue(arg, true);
                table.Add(arg);
                return arg;
            }
            int at = table.FindIndex(x => (long)Get(x, "Id") == (long)Get(arg, "Id"));
            if (at < 0) throw new FaultException("NotFoundException: " + Get(arg, "Id"));
            table[at] = arg;
            return arg;
        }

        /// <summary>Items whose string fields equal every string field set in the probe.</summary>
        private List<object> find(string kind, object probe)
        {
            var set = probe?.GetType().GetFields().Where(f => f.FieldType == typeof(string) && f.GetValue(probe) != null).ToList();
            return _tables[kind].Where(x => set == null || set.All(f => Equals(f.GetValue(x), f.GetValue(probe)))).ToList();
        }

        private static string describe(object arg)
        {
            if (arg == null || arg is long) return Convert.ToString(arg);
            var parts = arg.GetType().GetFields().Select(f => new { f.Name, V = f.GetValue(arg) })
                .Where(p => p.V != null && (p.V is string || p.V.GetType().IsPrimitive))
                .Select(p => $"{p.Name}={p.V}");
            return string.Join(",", parts);
        }
    }
}
