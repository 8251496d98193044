// Stands in for the modern SPR parser of the framework (system.parse.data_prepare.handlers.SprParser): the cache of the
// core's reference data (time zones, access levels, accounts, departments, holidays, shift work) filled from the root
// INIT's full configuration and kept current by the SETUP_* messages, plus the registry of access-control readers (ACR).
// Full configuration: each section param holds records split by \x01, each record's fields split by \x02:
//   time_zones:   number, name, then per interval: days (ActiveDay bits), begin HH:mm:ss, end HH:mm:ss
//   access_levels: number, name, then per access point: reader type, reader id, time zone number (-1 always, -2 never)
//   departments:  id, name, owner id
//   accounts:     id, name, facility codes, cards (both space separated, pairwise), pin, expired, begin, is_apb, is_locked,
//                 level ids (comma separated; * always, - never), area id, (unused), department id, (unused), then the
//                 extended params named by accounts_ex_params (comma separated; default surname,patronymic,guid,...)
//   holidays:     dd-MM-yyyy dates;   shiftworks: time zone number, period (days), start date, begin, end (dd-MM-yyyy HH:mm:ss)
using System.Collections.Concurrent;
using System.Globalization;
using dralaria.brivirio.module.services.models;
using ITV.Misc;
using Microsoft.Extensions.Logging;

namespace dralaria.brivirio.entity.access_level
{
    /// <summary>An access level of the core: its number and name; -1 everywhere, -2 nowhere.</summary>
    public class Level(int number, string name)
    {
        public static readonly Level Everywhere = new(-1, "everywhere");
        public static readonly Level Nowhere = new(-2, "nowhere");
        public int Number { get; } = number;
        public string Name { get; } = name;
    }
}

namespace dralaria.brivirio.module.services.models
{
    public record Card(string Code, string Facility);

    public class User(string id, string name, string depId, bool isBlocked, string pinCode, bool isApb, string areaID, DateTime? begin, DateTime? expired,
        IReadOnlyList<Card> cards, IReadOnlyList<int> levelList, ExtendedParams extendedParams)
    {
        public string Id { get; } = id;
        public string Name { get; } = name;
        public string DepId { get; } = depId;
        public bool IsBlocked { get; } = isBlocked;
        public string PinCode { get; } = pinCode;
        public bool IsApb { get; } = isApb;
        public string AreaID { get; set; } = areaID;
        public DateTime? Begin { get; } = begin;
        public DateTime? Expired { get; } = expired;
        public IReadOnlyList<Card> Cards { get; } = cards;
        public IReadOnlyList<int> LevelList { get; } = levelList;
        public ExtendedParams ExtendedParams { get; } = extendedParams;
    }

    /// <summary>A user's extended params; a name the core did not send reads as empty.</summary>
    public class ExtendedParams : Dictionary<string, string>
    {
        public new string this[string name] { get => TryGetValue(name, out var v) ? v : ""; set => base[name] = value; }
    }

    public record AccessPoint(string Id, string Type, int TimeZone);

    public class Level(int number, string name, IReadOnlyList<AccessPoint> accessPoints) : entity.access_level.Level(number, name)
    {
        public IReadOnlyList<AccessPoint> AccessPoints { get; } = accessPoints;
    }

    public record Interval(byte Day, TimeOnly BeginTime, TimeOnly EndTime);

    public record ShiftworkInterval(int Period, DateTime StartDate, DateTime BeginDateTime, DateTime EndDateTime);

    public class Timezone(int number, string name, IReadOnlyList<Interval> intervals) : ITV.Misc.Timezone(number, name)
    {
        public IReadOnlyList<Interval> Intervals { get; } = intervals;
        public List<ShiftworkInterval> ShiftworkIntervals { get; } = [];
    }

    public record Department(int Id, string Name, string OwnerId);

    public record CustomIdentifier(string Type, string Id, string Name, string UserId, IReadOnlyDictionary<string, string> ExtendedParams);

    public class DynamicArgs<T>(T objOld, T objNew) : EventArgs
    {
        public T ObjOld { get; } = objOld;
        public T ObjNew { get; } = objNew;
    }

    public class ChangeAreaIDArgs(User user, string oldAreaId) : EventArgs
    {
        public User SourceUser { get; } = user;
        public string OldAreaId { get; } = oldAreaId;
    }
}

namespace system.parse.data_prepare.handlers
{
    using Timezone = dralaria.brivirio.module.services.models.Timezone;

    public class SprParser(ILogger logger)
    {
        private const char SEP1 = '\x0001', SEP2 = '\x0002';
        private static readonly string[] DateFormats = ["dd-MM-yyyy", "dd-MM-yy", "dd-MM-yyyy HH:mm:ss", "dd.MM.yyyy", "dd.MM.yyyy H:mm:ss", "dd.MM.yy"];
        private static readonly string[] DefaultExtParams = ["surname", "patronymic", "guid", "external_id", "zk_fingerprints", "suprema_fingerprints", "palm_veins"];
        private readonly ConcurrentDictionary<string, (string Id, string Type)> _acr = new();
        private string[] _extParams = DefaultExtParams;

        public ConcurrentDictionary<int, Level> IntellectLevels { get; } = new();
        public ConcurrentDictionary<string, User> IntellectUsers { get; } = new();
        public ConcurrentDictionary<int, Timezone> IntellectTimeZones { get; } = new();
        public ConcurrentDictionary<int, Department> IntellectDepartments { get; } = new();
        public ConcurrentDictionary<string, CustomIdentifier> CustomIdentifiers { get; } = new();
        public List<DateTime> IntellectHolidays { get; private set; } = [];

        public event EventHandler<DynamicArgs<User>>? OnUserDynamic;
        public event EventHandler<DynamicArgs<Level>>? OnLevelDynamic;
        public event EventHandler<DynamicArgs<Timezone>>? OnTimeZoneDynamic;
        public event EventHandler<DynamicArgs<Department>>? OnDepartmentDynamic;
        public event EventHandler<DynamicArgs<List<DateTime>>>? OnHolidaysDynamic;
        public event EventHandler<ChangeAreaIDArgs>? OnUserAreaIDChanged;

        /// <summary>Replaces the cache with the full configuration the message carries, and drops those params from it.</summary>
        public void ParseSPRConfig(Msg message, string timeZones = "time_zones", string levels = "access_levels", string users = "accounts",
            string departments = "departments", string holidays = "holidays", string shiftworks = "shiftworks")
        {
            if (message.ContainsParam(users + "_ex_params")) _extParams = message.GetParam(users + "_ex_params").Split(',');
            IntellectTimeZones.Clear(); IntellectLevels.Clear(); IntellectDepartments.Clear(); IntellectUsers.Clear(); IntellectHolidays = [];
            foreach (var f in records(message, timeZones))
                if (int.TryParse(f[0], out var n) && f.Length > 1)
                    IntellectTimeZones[n] = new Timezone(n, f[1], f.Skip(2).Chunk(3).Where(c => c.Length == 3).Select(c => new Interval(byte.Parse(c[0]), TimeOnly.Parse(c[1], CultureInfo.InvariantCulture), TimeOnly.Parse(c[2], CultureInfo.InvariantCulture))).ToList());
            foreach (var f in records(message, shiftworks))
                if (int.TryParse(f[0], out var n) && f.Length == 5 && IntellectTimeZones.TryGetValue(n, out var tz))
                    tz.ShiftworkIntervals.Add(new ShiftworkInterval(int.Parse(f[1]), date(f[2]) ?? default, date(f[3]) ?? default, date(f[4]) ?? default));
            foreach (var f in records(message, levels))
                if (int.TryParse(f[0], out var n) && f.Length > 1)
                    IntellectLevels[n] = new Level(n, f[1], f.Skip(2).Chunk(3).Where(c => c.Length == 3).Select(c => new AccessPoint(c[1], c[0], timezone(c[2]))).ToList());
            foreach (var f in records(message, departments))
                if (int.TryParse(f[0], out var n) && f.Length > 2)
                    IntellectDepartments[n] = new Department(n, f[1], f[2]);
            foreach (var f in records(message, users))
                if (f.Length >= 14 && f[0] != "" && f[12] != "")
                {
                    var ext = new ExtendedParams();
                    for (var i = 0; i < _extParams.Length; i++) ext[_extParams[i]] = 14 + i < f.Length ? f[14 + i] : "";
                    IntellectUsers[f[0]] = new User(f[0], f[1], f[12], f[8] == "1", f[4], f[7] == "1", f[10], date(f[6]), date(f[5]), cards(f[3], f[2]), levelList(f[9]), ext);
                }
            IntellectHolidays = message.GetParam(holidays).Split(SEP1).Select(date).OfType<DateTime>().ToList();
            foreach (var name in new[] { timeZones, levels, users, departments, holidays, shiftworks }) message.RemoveParam(name);
            logger.LogDebug("SPR: {tz} time zones, {lv} levels, {dep} departments, {us} accounts", IntellectTimeZones.Count, IntellectLevels.Count, IntellectDepartments.Count, IntellectUsers.Count);
        }

        /// <summary>Applies one SETUP_* change to the cache and raises its event; the answer to send the core, if any.</summary>
        public Msg? OnDynamic(Msg message)
        {
            switch (message.Action)
            {
                case "SETUP_TIMEZONE":
                    var n = message.GetParamAsInt32("time_zone");
                    var count = message.ContainsParam("INTERVAL.days.count") ? message.GetParamAsInt32("INTERVAL.days.count") : 0;
                    var tz = new Timezone(n, message.GetParam("name"), Enumerable.Range(0, count).Select(i => new Interval(byte.Parse(message.GetParam($"INTERVAL.days.{i}")),
                        TimeOnly.Parse(message.GetParam($"INTERVAL.time1.{i}"), CultureInfo.InvariantCulture), TimeOnly.Parse(message.GetParam($"INTERVAL.time2.{i}"), CultureInfo.InvariantCulture))).ToList());
                    IntellectTimeZones.TryGetValue(n, out var oldTz);
                    IntellectTimeZones[n] = tz;
                    OnTimeZoneDynamic?.Invoke(this, new(oldTz!, tz));
                    return null;
                case "SETUP_DELTIMEZONE":
                    if (IntellectTimeZones.TryRemove(message.GetParamAsInt32("time_zone"), out var delTz)) OnTimeZoneDynamic?.Invoke(this, new(delTz, null!));
                    return null;
                case "SETUP_LEVEL":
                    var ln = message.GetParamAsInt32("level");
                    var readers = message.ContainsParam("READER.reader_id.count") ? message.GetParamAsInt32("READER.reader_id.count") : 0;
                    var level = new Level(ln, message.GetParam("name"), Enumerable.Range(0, readers).Select(i => new AccessPoint(message.GetParam($"READER.reader_id.{i}"),
                        message.GetParam($"READER.reader_type.{i}"), timezone(message.GetParam($"READER.time_zone.{i}")))).ToList());
                    IntellectLevels.TryGetValue(ln, out var oldLevel);
                    IntellectLevels[ln] = level;
                    OnLevelDynamic?.Invoke(this, new(oldLevel!, level));
                    return null;
                case "SETUP_DELLEVEL":
                    if (IntellectLevels.TryRemove(message.GetParamAsInt32("level"), out var delLevel)) OnLevelDynamic?.Invoke(this, new(delLevel, null!));
                    return null;
                case "SETUP_PERSON":
                    var id = message.GetParam("person_id");
                    if (id == "" || message.GetParam("parent_id") == "") return null;
                    var ext = new ExtendedParams();
                    foreach (var name in _extParams) ext[name] = message.GetParam(name);
                    var user = new User(id, message.GetParam("name"), message.GetParam("parent_id"), message.GetParam("is_locked") == "1", message.GetParam("pin"),
                        message.GetParam("is_apb") == "1", message.GetParam("area_id"), date(message.GetParam("begin")), date(message.GetParam("expired")),
                        cards(message.GetParam("card"), message.GetParam("facility_code")), levelList(message.GetParam("level_id")), ext);
                    IntellectUsers.TryGetValue(id, out var oldUser);
                    IntellectUsers[id] = user;
                    OnUserDynamic?.Invoke(this, new(oldUser!, user));
                    return null;
                case "SETUP_DELPERSON":
                    // Without core_reassign the core is asked first and answers USER_REMOVED.
                    if (!message.ContainsParam("core_reassign"))
                        return new Msg(message.SourceType, message.SourceId, "IS_USER_REMOVED", $"person_id<{message.GetParam("person_id")}>");
                    if (message.GetParam("core_reassign") == "0" && IntellectUsers.TryRemove(message.GetParam("person_id"), out var delUser)) OnUserDynamic?.Invoke(this, new(delUser, null!));
                    return null;
                case "USER_REMOVED":
                    if (IntellectUsers.TryRemove(message.GetParam("person_id"), out var remUser)) OnUserDynamic?.Invoke(this, new(remUser, null!));
                    return null;
                case "PERSON_CHANGE_AREA":
                    if (IntellectUsers.TryGetValue(message.GetParam("person_id"), out var moved))
                    {
                        var before = moved.AreaID;
                        moved.AreaID = message.GetParam("area_id");
                        OnUserAreaIDChanged?.Invoke(this, new(moved, before));
                    }
                    return null;
                case "SETUP_DEPARTMENT":
                    var dn = message.GetParamAsInt32("department");
                    var dep = new Department(dn, message.GetParam("name"), message.GetParam("parent_id"));
                    IntellectDepartments.TryGetValue(dn, out var oldDep);
                    IntellectDepartments[dn] = dep;
                    OnDepartmentDynamic?.Invoke(this, new(oldDep!, dep));
                    return null;
                case "SETUP_DELDEPARTMENT":
                    if (IntellectDepartments.TryRemove(message.GetParamAsInt32("department"), out var delDep)) OnDepartmentDynamic?.Invoke(this, new(delDep, null!));
                    return null;
                case "SETUP_HOLIDAY":
                    var oldHolidays = IntellectHolidays;
                    IntellectHolidays = Enumerable.Range(0, 1000).TakeWhile(i => message.ContainsParam($"day{i}")).Select(i => date(message.GetParam($"day{i}"))).OfType<DateTime>().ToList();
                    OnHolidaysDynamic?.Invoke(this, new(oldHolidays, IntellectHolidays));
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>Registers a reader object of the core under the uid of its unit.</summary>
        public void AddACR(string uid, string id, string type) => _acr[uid] = (id, type);

        public void DeleteACR(string id, string type)
        {
            foreach (var item in _acr.Where(x => x.Value == (id, type)).ToList()) _acr.TryRemove(item.Key, out _);
        }

        public bool IsExistedACR(string id, string type) => _acr.Values.Contains((id, type));

        /// <summary>The uid of the unit the reader object stands for, or null.</summary>
        public string? GetACR(string id, string type) => _acr.FirstOrDefault(x => x.Value == (id, type)).Key;

        /// <summary>The reader object (id, type) of the unit, or (null, null).</summary>
        public (string? UID, string? ReaderType) GetACR(string uid) => _acr.TryGetValue(uid, out var acr) ? acr : (null, null);

        public Department? GetDepartmentByName(string name) => IntellectDepartments.Values.FirstOrDefault(x => x.Name == name);
        public Level? GetLevelByName(string name) => IntellectLevels.Values.FirstOrDefault(x => x.Name == name);
        public ITV.Misc.Timezone? GetTimezoneByName(string name) => IntellectTimeZones.Values.FirstOrDefault(x => x.Name == name);

        private static IEnumerable<string[]> records(Msg message, string name) =>
            message.GetParam(name).Split(SEP1, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Split(SEP2));

        private static DateTime? date(string text) => DateTime.TryParseExact(text, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;

        private static int timezone(string text) => text switch { "*" => -1, "-" or "" => -2, _ => int.Parse(text) };

        private static List<int> levelList(string text) => text.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(timezone).DefaultIfEmpty(-2).ToList();

        private static List<Card> cards(string codes, string facilities)
        {
            var c = codes.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var f = facilities.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            return c.Select((code, i) => new Card(code, i < f.Length ? f[i] : "")).ToList();
        }
    }
}
