// Stands in for dralaria.boilerplate.data.model: the ACS data the module and device plug-ins exchange
// (persons, departments, access levels, time zones, identifiers) and the paging/probe helpers.
namespace dralaria.boilerplate.data.model
{
    /// <summary>A person's identifier (card, finger, face...).</summary>
    public interface IIdentifier
    {
        string Uid { get; }
        string Name { get; }
    }

    /// <summary>An identifier of a person; Id is its data.</summary>
    public record Identifier<T>(string uid, string name, T resource) : IIdentifier
    {
        public string Uid { get; } = uid;
        public string Name { get; } = name;
        public T Id { get; } = resource;
    }

    /// <summary>Binary data of an identifier (a file, a blob).</summary>
    public interface IResource
    {
        string GetBase64();
        Span<byte> GetBinary();
    }

    public record Picture(string format, IResource data)
    {
        public string Format => format;
        public string Base64 => data.GetBase64();
    }

    public record Pin(string code)
    {
        public string Code => code;
    }

    public record Finger(string brand, int index, string data)
    {
        /// <summary>The brand of the template.</summary>
        public string Id => brand;
        public int Index => index;
        public string Base64 => data;
    }

    public record Face(string brand, int index, string data)
    {
        public string Id => brand;
        public int Index => index;
        public string Base64 => data;
    }

    public record Palm(string type, int index, string data)
    {
        public string Type => type;
        public int Index => index;
        public string Base64 => data;
    }

    public record TouchMemory(string key)
    {
        public string Id => key;
    }

    public record Unknown(string key)
    {
        public string Key => key;
    }

    public class SmartCard
    {
        public SmartCard() { }
        public SmartCard(int sector, string key, string a, string b) => (Block, Card, KeyA, KeyB) = (sector, key, a, b);
        public string Card { get; set; } = "";
        public int Block { get; set; }
        public string KeyA { get; set; } = "";
        public string KeyB { get; set; } = "";
    }

    public class Wiegand
    {
        public Wiegand() { }
        public Wiegand(uint facility_code, uint card_code, byte wiegand_format) => (Facility, Card, Format) = (facility_code, card_code, wiegand_format);
        public uint Card { get; set; }
        public uint Facility { get; set; }
        public int Size { get; set; }
        public byte Format { get; set; }
    }

    public record Bio(string Name, string Surname, string Patronymic);

    public record Properties(bool? IsBlocked, bool? IsGuest, bool? Antipassback, DateTime? Begin, DateTime? Expired);

    public record AccessData(IReadOnlyCollection<Level> Levels, IReadOnlyList<IIdentifier> Identifiers);

    public record Person(string uid, Bio Bio, Properties Properties, AccessData access_data, IDictionary<string, object> custom)
    {
        public string Uid => uid;
        public AccessData AccessData => access_data;
        public IDictionary<string, object> AdditionalParams => custom;
    }

    public record Department(string uid, string name, IReadOnlyCollection<Department> children, IReadOnlyCollection<Person> people)
    {
        public string Uid => uid;
        public string Name => name;
        public IReadOnlyCollection<Department> Departments => children;
        public IReadOnlyCollection<Person> People => people;
    }

    /// <summary>A unit where a level lets a person in, and when.</summary>
    public record AccessPoint(string enroll_point, string uid, Timezone timezone)
    {
        public string EnrollPoint => enroll_point;
        public string Uid => uid;
        public Timezone Timezone => timezone;
    }

    public record Level(string uid, string name, IReadOnlyCollection<AccessPoint> access_points)
    {
        public static readonly Level Everywhere = new("level.-1", "everywhere", []);
        public static readonly Level Nowhere = new("level.-2", "nowhere", []);
        public string Uid => uid;
        public string Name => name;
        public IReadOnlyCollection<AccessPoint> AccessPoints => access_points;
        public bool IsEverywhere() => Uid == Everywhere.Uid;
        public bool IsNowhere() => Uid == Nowhere.Uid;
    }

    [Flags]
    public enum ActiveDay : byte { None = 0, Monday = 1, Tuesday = 2, Wednesday = 4, Thursday = 8, Friday = 16, Saturday = 32, Sunday = 64, Holiday = 128 }

    public record TimezoneInterval(string uid, string name, ActiveDay day, TimeOnly begin_time, TimeOnly end_time)
    {
        public string Uid => uid;
        public string Name => name;
        public ActiveDay Days => day;
        public TimeOnly Begin => begin_time;
        public TimeOnly End => end_time;
    }

    public record TimezoneShiftworkInterval(string uid, string name, int period, DateTime start_date, DateTime begin_datetime, DateTime end_datetime)
    {
        public string Uid => uid;
        public string Name => name;
    }

    public record Timezone(string uid, string name, IReadOnlyCollection<TimezoneInterval> intervals, IReadOnlyCollection<TimezoneShiftworkInterval> shiftworkIntervals)
    {
        public static readonly Timezone Always = new("timezone.-1", "always", [], []);
        public static readonly Timezone Never = new("timezone.-2", "never", [], []);
        public string Uid => uid;
        public string Name => name;
        public IReadOnlyCollection<TimezoneInterval> Intervals => intervals;
        public IReadOnlyCollection<TimezoneShiftworkInterval> ShiftworkIntervals => shiftworkIntervals;
        public bool IsAlways() => Uid == Always.Uid;
        public bool IsNever() => Uid == Never.Uid;
    }

    /// <summary>A page: its size, how many items come before it, and how many there are in all.</summary>
    public record PageToken
    {
        public PageToken(int size, int skip, int count) => (Size, Skip, Count) = (size, skip, count);
        public int Size { get; }
        public int Skip { get; }
        public int Count { get; }
    }

    public record PagedResponse<T>(PageToken Token, IEnumerable<T> Items);

    /// <summary>Matching by example: a probe matches when each of its non-empty text members (Uid, Name) equals the object's.</summary>
    public static class ProbeExtension
    {
        public static bool Probe<T>(this T obj, T probe) where T : class =>
            probe is null || typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0)
                .All(p => p.GetValue(probe) is not string s || s.Length == 0 || s == (string?)p.GetValue(obj));

        public static bool Probe<T>(this T obj, T[] probes) where T : class => probes.Any(p => obj.Probe(p));
    }
}

namespace dralaria.boilerplate.data.model.records { internal static class Imported { } }
