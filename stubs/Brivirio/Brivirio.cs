// Stands in for the Brivirio device SDK binding (dralaria.brivirio.module.services.brivirio: bd_* result codes, SetupBrivirio)
// and for the device it drives: a plain Brivirio controller that keeps its units, their settings and states, its users and
// access data, and raises events from lines on the program's stdin:
//   event <unit uid> <EVENT_ID> [name=value ...]      an event of the unit (e.g. event bd1/door.1 CARD_READ card=42)
//   state <unit uid> <STATE> on|off                   a state of the unit set or cleared
//   user <id> <surname> <name> [card [facility]]      a user stored in the device (read back by import_data)
//   verify <unit uid> <person uid> [timeout ms]        the unit asks the core to confirm the person (IVerificationLogic);
//                                                     the answer comes back as an event ACCESS_GRANTED / ACCESS_DENIED / ACCESS_TIMEOUT
// A driver object (type BRIVIRIO) holds doors, each with a reader: the root's "doors" setting (default 1) says how many the
// hardware has; download_config reads them, Discovery lists those not yet in the core.
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using dralaria.boilerplate.data.enumeration;
using dralaria.boilerplate.data.model;
using dralaria.boilerplate.data.service;
using dralaria.primitives.dto;
using dralaria.primitives.dto.meta;
using dralaria.primitives.poco;
using dralaria.primitives.poco.interfaces;
using dralaria.primitives.poco.interfaces.messages;
using dralaria.primitives.service.interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace dralaria.brivirio.module.services.brivirio
{
    public static class Brivirio
    {
        public static class bd_get_active_device
        {
            public enum bd_result_code { BD_RESULT_SUCCESS = 0, BD_RESULT_NO_DEVICE = 1 }
        }
    }

    public static class BrivirioSetup
    {
        /// <summary>Registers the Brivirio controller, its data processor and discovery; result gets the bd_result_code.</summary>
        public static IServiceCollection SetupBrivirio(this IServiceCollection services, ref nint result)
        {
            services.AddSingleton<BrivirioDevice>();
            services.AddSingleton<IDeviceController>(sp => sp.GetRequiredService<BrivirioDevice>());
            services.AddSingleton<IFactoryDataProcessor>(sp => new BrivirioDataProcessor(sp.GetRequiredService<BrivirioDevice>(), sp));
            services.AddSingleton<IDiscovery, BrivirioDiscovery>();
            result = (nint)Brivirio.bd_get_active_device.bd_result_code.BD_RESULT_SUCCESS;
            return services;
        }
    }

    public sealed record DeviceEvent(string Uid, string Id, ISettings Settings, DateTime WasOccurred, DateTime WasCreated, string ModelUID, string Description) : IEvent;
    public sealed record DeviceState(string Uid, string State, bool IsActive) : IState;
    public sealed record DeviceStates(string Uid, IEnumerable<IState> StatesCollection) : IStates;
    public sealed record DeviceStatus(string Uid, bool? IsActive) : IUnitStatus;

    /// <summary>The Brivirio controller: units by uid (a root per driver object), their settings and states, users and access data.</summary>
    public sealed class BrivirioDevice(IServiceProvider services) : IDeviceController
    {
        private sealed record Node(Unit Unit, string ParentUid, Dictionary<string, object?> Settings, HashSet<string> States);

        private readonly ConcurrentDictionary<string, Node> _units = new();
        private readonly ConcurrentDictionary<string, IDataBus<IAcfaModel>> _buses = new();
        private int _stdin;

        public string AsmName => "brivirio";
        public string Owner => "BRIVIRIO";
        public string Brand => "Brivirio";
        public string Model => "Pro";

        public ConcurrentDictionary<string, Person> Users { get; } = new();
        public ConcurrentDictionary<string, object> AccessData { get; } = new();

        public bool Contains(string uid) => _units.ContainsKey(uid);

        public Task<Unit> GetElement(string uid, CancellationToken token = default) => Task.FromResult(unit(node(uid)));

        public Task<IMessage> PerformAction(IMessage action)
        {
            var uid = (string)action.Settings["uid"]!;
            var n = node(uid);
            var id = action is UnitMessage m ? m.Action : (string?)action.Settings["action"] ?? "";
            if (!actions(n.Unit.InternalType).Any(a => a.Id == id)) throw new InvalidOperationException($"{uid} has no action {id}");
            var state = id switch { "OPEN" => "OPENED", "CLOSE" => "CLOSED", "BLOCK" => "BLOCKED", _ => "NORMAL" };
            lock (n.States) { n.States.RemoveWhere(s => s is "OPENED" or "CLOSED" or "BLOCKED" or "NORMAL"); n.States.Add(state); }
            return Task.FromResult<IMessage>(new UnitMessage(uid, id, SettingsExtension.CreateSettings(new Dictionary<string, object> { ["state"] = state }), DateTime.Now, $"{id}: {state}"));
        }

        public async Task Activate(string uid, IDataBus<IAcfaModel> bus, ISettings settings, CancellationToken token)
        {
            _buses[uid] = bus;
            var props = settings.Names.ToDictionary(n => n, n => settings[n]);
            if (settings is ITV.Misc.Msg msg) (props["objtype"], props["objid"]) = (msg.SourceType, msg.SourceId);
            _units[uid] = new Node(new Unit { Uid = uid, Type = Owner, InternalType = Owner, LocalizedInternalType = "Brivirio", DisplayName = (string?)settings["name"] ?? "" }, "", props, []);
            if (Interlocked.Exchange(ref _stdin, 1) == 0) new Thread(readStdin) { IsBackground = true, Name = "brivirio stdin" }.Start();
            await bus.Write(new DeviceStatus(uid, false), token);
        }

        public async Task PostInitialize(string uid, CancellationToken token)
        {
            if (busOf(uid) is { } bus) await bus.Write(new DeviceStatus(uid, true), token);
        }

        public Task CreateUnits(string parentUid, IEnumerable<Unit> units, CancellationToken token)
        {
            node(parentUid);
            foreach (var u in units)
                _units[u.Uid] = new Node(u, parentUid, u.Properties.ToDictionary(p => p.Id, p => p.Value), []);
            return Task.CompletedTask;
        }

        public Task ApplySettings(string uid, ISettings settings, CancellationToken token)
        {
            var n = node(uid);
            lock (n.Settings) foreach (var name in settings.Names) n.Settings[name] = settings[name];
            return Task.CompletedTask;
        }

        public Task DeleteUnit(string uid, CancellationToken token)
        {
            foreach (var child in _units.Values.Where(x => x.ParentUid == uid).ToList()) DeleteUnit(child.Unit.Uid, token);
            _units.TryRemove(uid, out _);
            _buses.TryRemove(uid, out _);
            return Task.CompletedTask;
        }

        /// <summary>The device's own tree under the driver object: its doors, each with a reader.</summary>
        public async IAsyncEnumerable<(string ParentUid, Unit Unit)> DownloadConfiguration(string uid, [EnumeratorCancellation] CancellationToken token)
        {
            await Task.Yield();
            var root = unit(node(uid));
            yield return ("", root with { Units = Hardware(uid).ToArray() });
        }

        /// <summary>Writes the settings of every unit under the driver object, one progress item per unit.</summary>
        public async IAsyncEnumerable<ConfigProgress> UploadConfiguration(string uid, [EnumeratorCancellation] CancellationToken token)
        {
            var all = subtree(uid).ToList();
            for (var i = 0; i < all.Count; i++)
            {
                await Task.Delay(10, token);
                lock (all[i].Settings) all[i].Settings["written"] = DateTime.Now;
                yield return new ConfigProgress((i + 1) * 100f / all.Count, "");
            }
        }

        /// <summary>The doors (each with a reader) the hardware under the driver object has.</summary>
        public IEnumerable<Unit> Hardware(string rootUid)
        {
            var count = int.TryParse(node(rootUid).Settings.GetValueOrDefault("doors")?.ToString(), out var c) ? c : 1;
            for (var i = 1; i <= count; i++)
            {
                var door = $"{rootUid}/door.{i}";
                var reader = new Unit { Uid = $"{door}/reader.1", Type = "BRIVIRIO_READER", InternalType = "BRIVIRIO_READER", LocalizedInternalType = "Reader", Actions = actions("BRIVIRIO_READER") };
                yield return new Unit { Uid = door, Type = "BRIVIRIO_DOOR", InternalType = "BRIVIRIO_DOOR", LocalizedInternalType = "Door", Actions = actions("BRIVIRIO_DOOR"), Units = [reader] };
            }
        }

        public IEnumerable<string> Roots => _units.Values.Where(x => x.ParentUid == "").Select(x => x.Unit.Uid).ToList();

        /// <summary>One stdin line (see the file head); false when it is not understood.</summary>
        public bool Input(string line)
        {
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (w)
            {
                case ["event", var uid, var id, ..] when busOf(uid) is { } bus:
                    var settings = w.Skip(3).Select(x => x.Split('=', 2)).ToDictionary(x => x[0], x => (object)(x.Length > 1 ? x[1] : ""));
                    bus.Write(new DeviceEvent(uid, id, SettingsExtension.CreateSettings(settings), DateTime.Now, DateTime.Now, Guid.NewGuid().ToString(), ""));
                    return true;
                case ["state", var uid, var state, var on] when busOf(uid) is { } bus:
                    lock (node(uid).States) if (on == "on") node(uid).States.Add(state); else node(uid).States.Remove(state);
                    bus.Write(new DeviceStates(uid, [new DeviceState(uid, state, on == "on")]));
                    return true;
                case ["user", var id, var surname, var name, ..]:
                    IIdentifier[] card = w.Length > 4 && uint.TryParse(w[4], out var code)
                        ? [new Identifier<Wiegand>($"user.{id}/card.0", "card.0", new Wiegand(w.Length > 5 && uint.TryParse(w[5], out var f) ? f : 0, code, 4))] : [];
                    Users[id] = new Person(id, new Bio(name, surname, ""), new Properties(false, false, false, null, null), new AccessData([], card), new Dictionary<string, object>());
                    return true;
                case ["verify", var uid, var person, ..] when busOf(uid) is { } bus:
                    var request = new VerificationRequest<Identifier<Pin>, string> { UnitUid = uid, RequestId = Guid.NewGuid().ToString("N")[..8], PersonUid = person, Timeout = w.Length > 3 && int.TryParse(w[3], out var t) ? t : 10000 };
                    services.GetRequiredService<IVerificationLogic>().SendRequest(request, default).AsTask().ContinueWith(r =>
                        bus.Write(new DeviceEvent(uid, r.Result.VerificationResult switch { VerificationResult.Allowed => "ACCESS_GRANTED", VerificationResult.Denied => "ACCESS_DENIED", _ => "ACCESS_TIMEOUT" },
                            SettingsExtension.CreateSettings(new Dictionary<string, object> { ["person_uid"] = person }), DateTime.Now, DateTime.Now, request.RequestId, "")));
                    return true;
                default:
                    return false;
            }
        }

        private void readStdin()
        {
            while (Console.In.ReadLine() is { } line)
                if (!Input(line.Trim()) && line.Trim().Length > 0) Console.Error.WriteLine($"brivirio: not understood: {line}");
        }

        private IDataBus<IAcfaModel>? busOf(string uid)
        {
            while (_units.TryGetValue(uid, out var n))
            {
                if (n.ParentUid == "") return _buses.GetValueOrDefault(uid);
                uid = n.ParentUid;
            }
            return null;
        }

        private Node node(string uid) => _units.TryGetValue(uid, out var n) ? n : throw new KeyNotFoundException($"No unit {uid}");

        private IEnumerable<Node> subtree(string uid) => new[] { node(uid) }.Concat(_units.Values.Where(x => x.ParentUid == uid).SelectMany(x => subtree(x.Unit.Uid)));

        private Unit unit(Node n)
        {
            lock (n.Settings)
                return n.Unit with
                {
                    Actions = actions(n.Unit.InternalType),
                    Properties = n.Settings.Select(x => new UnitProperty { Id = x.Key, Name = x.Key, Value = x.Value }).ToArray(),
                    Units = _units.Values.Where(x => x.ParentUid == n.Unit.Uid).Select(unit).ToArray()
                };
        }

        private static UnitAction[] actions(string type) => type switch
        {
            "BRIVIRIO_DOOR" or "BRIVIRIO_READER" => [new("OPEN", "open"), new("CLOSE", "close"), new("BLOCK", "block"), new("RESET", "reset")],
            _ => [new("RESET", "reset")]
        };
    }

    /// <summary>The device's data side: its readers, a consumer of ACS changes and uploads, and its own users for import.</summary>
    public sealed class BrivirioDataProcessor(BrivirioDevice device, IServiceProvider services) : IFactoryDataProcessor
    {
        public string AsmName => device.AsmName;

        public IControlReader CreateControlReader(string uid) => new Reader(device.Contains(uid) ? AxServicePEXT.ReaderOptions.Card | AxServicePEXT.ReaderOptions.Finger : AxServicePEXT.ReaderOptions.None);

        public IDataConsumer? CreateConsumer(string uid) => device.Contains(uid) ? new Consumer(device, services) : null;

        public IDataProvider<T>? CreateDataProvider<T>(string uid) => typeof(T) == typeof(Person) ? (IDataProvider<T>)(object)new UserProvider(device) : null;

        private sealed record Reader(AxServicePEXT.ReaderOptions Options) : IControlReader;

        private sealed class Consumer(BrivirioDevice device, IServiceProvider services) : IDataConsumer
        {
            public Task<DataError> Update(object? oldObj, object? newObj, CancellationToken token) => Task.FromResult((oldObj ?? newObj) switch
            {
                Person p => store(device.Users, p.Uid, newObj as Person),
                Level l => store(device.AccessData, l.Uid, newObj),
                Timezone t => store(device.AccessData, t.Uid, newObj),
                Department d => store(device.AccessData, d.Uid, newObj),
                _ => DataError.not_applicable
            });

            public async IAsyncEnumerable<Progression> Upload([EnumeratorCancellation] CancellationToken token)
            {
                var persons = services.GetService<IDataProvider<Person>>();
                var all = persons == null ? [] : await persons.GetAll(token).ToListAsync(token);
                device.Users.Clear();
                for (var i = 0; i < all.Count; i++)
                {
                    device.Users[all[i].Uid] = all[i];
                    yield return new Progression((i + 1) * 100f / all.Count, DataError.Ok);
                }
                if (all.Count == 0) yield return new Progression(100, DataError.Ok);
            }

            private static DataError store<T>(ConcurrentDictionary<string, T> into, string uid, object? value)
            {
                if (value is T v) into[uid] = v; else into.TryRemove(uid, out _);
                return DataError.success;
            }
        }

        private sealed class UserProvider(BrivirioDevice device) : IDataProvider<Person>
        {
            private IEnumerable<Person> all => device.Users.Values.ToList();
            public ValueTask<Person> Get(string uid, CancellationToken token) => ValueTask.FromResult(device.Users.GetValueOrDefault(uid)!);
            public IAsyncEnumerable<Person> GetAll(CancellationToken token) => all.ToAsyncEnumerable();
            public ValueTask<Person> Find(Person probe, CancellationToken token) => ValueTask.FromResult(all.FirstOrDefault(x => x.Probe(probe))!);
            public IAsyncEnumerable<Person> FindAll(Person probe, CancellationToken token) => all.Where(x => x.Probe(probe)).ToAsyncEnumerable();
            public IAsyncEnumerable<Person> FindAll(Person[] probe, CancellationToken token) => all.Where(x => x.Probe(probe)).ToAsyncEnumerable();
            public IAsyncEnumerable<PagedResponse<Person>> GetAllPaged(CancellationToken token) => paged(all);
            public IAsyncEnumerable<PagedResponse<Person>> FindAllPaged(Person probe, CancellationToken token) => paged(all.Where(x => x.Probe(probe)));
            public IAsyncEnumerable<PagedResponse<Person>> FindAllPaged(Person[] probe, CancellationToken token) => paged(all.Where(x => x.Probe(probe)));
            private static IAsyncEnumerable<PagedResponse<Person>> paged(IEnumerable<Person> items)
            {
                var list = items.ToList();
                return list.Chunk(50).Select((c, i) => new PagedResponse<Person>(new PageToken(c.Length, i * 50, list.Count), c)).ToAsyncEnumerable();
            }
        }
    }

    /// <summary>Finds the doors the hardware has that are not yet units of the device (not yet in the core).</summary>
    public sealed class BrivirioDiscovery(BrivirioDevice device) : IDiscovery
    {
        public string Brand => device.Brand;
        public string Model => device.Model;

        public async IAsyncEnumerable<Unit> Search([EnumeratorCancellation] CancellationToken token)
        {
            foreach (var root in device.Roots)
                foreach (var door in device.Hardware(root).Where(u => !device.Contains(u.Uid)))
                {
                    await Task.Delay(100, token);
                    yield return door with { Properties = [new UnitProperty { Id = "parent_uid", Name = "parent_uid", Value = root }, new UnitProperty { Id = "uid", Name = "uid", Value = door.Uid }] };
                }
        }
    }
}
