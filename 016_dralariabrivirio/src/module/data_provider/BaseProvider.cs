/*
 * Converts records read by SprParser (users, cards, biometrics, levels, timezones and departments)
 * into the data model's Person, Level, Timezone, Department and identifier objects, and leaves the
 * provider query methods to subclasses. Building a person starts in CreatePerson, which maps each
 * level id through createLevel into CreateLevel, where access points resolve their timezone ids
 * through CreateTimezone; CreateIdentifiers then gathers the person's identifiers. Departments
 * recurse through child departments by owner id and build a Person for each member. The static
 * helpers share only the parser passed in, the photo folder path and the event id used for trace
 * logging.
 */
using System.Text.Json;
using dralaria.boilerplate.data.enumeration;
using dralaria.boilerplate.data.model;
using dralaria.boilerplate.data.service;
using dralaria.brivirio.module.brivirio_api;
using dralaria.brivirio.module.brivirio_api.models;
using dralaria.brivirio.module.services;
using dralaria.brivirio.module.services.handlers;
using dralaria.brivirio.module.services.models;
using Microsoft.Extensions.Logging;
using AccessPoint = dralaria.boilerplate.data.model.AccessPoint;
using Department = dralaria.boilerplate.data.model.Department;
using Level = dralaria.boilerplate.data.model.Level;
using Timezone = dralaria.boilerplate.data.model.Timezone;

namespace dralaria.brivirio.module.data_provider;

internal abstract class BaseProvider<T> : IDataProvider<T>
{
    /// <summary>
    /// A new EventId (4, "brivirio") is built on each access, and every trace message below uses
    /// it.
    /// </summary>
    protected static EventId LogID => new(4, "brivirio");

    /// <summary>
    /// Read again on every access, so each user's photo lookup uses the folder path current at that
    /// moment.
    /// </summary>
    protected static string PersonFolder => BRIVIRIOPath.GetPersonPhotoFolder();

    protected DataService Data { get; }

    protected ILogger Logger { get; }

    /// <summary>
    /// The static helpers below never read these two properties, so they are kept only for
    /// subclasses.
    /// </summary>
    public BaseProvider(ILogger logger, DataService data)
    {
        Logger = logger;
        Data = data;
    }

    /// <summary>
    /// The query contract of IDataProvider stays abstract, so each subclass decides how records are
    /// fetched and matched against a probe.
    /// </summary>
    public abstract ValueTask<T> Get(string uid, CancellationToken token);

    public abstract IAsyncEnumerable<T> GetAll(CancellationToken token);

    public abstract ValueTask<T> Find(T probe, CancellationToken token);

    public abstract IAsyncEnumerable<T> FindAll(T probe, CancellationToken token);

    public abstract IAsyncEnumerable<T> FindAll(T[] probe, CancellationToken token);

    public abstract IAsyncEnumerable<PagedResponse<T>> GetAllPaged(CancellationToken token);

    public abstract IAsyncEnumerable<PagedResponse<T>> FindAllPaged(T probe, CancellationToken token);

    public abstract IAsyncEnumerable<PagedResponse<T>> FindAllPaged(T[] probe, CancellationToken token);

    /// <summary>
    /// The ids -2 and -1 map to the Nowhere and Everywhere sentinel levels. Any other id is read
    /// straight from IntellectLevels, and there is no placeholder branch here as there is in
    /// CreateTimezone.
    /// </summary>
    private static Level createLevel(int id, SprParser data, ILogger logger)
    {
        return id switch
        {
            -2 => Level.Nowhere,
            -1 => Level.Everywhere,
            _ => CreateLevel(data.IntellectLevels[id], data, logger)
        };
    }


    /// <summary>
    /// Uses the same -2 and -1 sentinels as levels. An id missing from IntellectTimeZones gets a
    /// placeholder with no intervals: id 7 yields uid and name "timezone.7".
    /// </summary>
    public static Timezone CreateTimezone(int id, SprParser data, ILogger logger)
    {
        return id switch
        {
            -2 => Timezone.Never,
            -1 => Timezone.Always,
            _ => data.IntellectTimeZones.ContainsKey(id) ? CreateTimezone(data.IntellectTimeZones[id], logger) : new(uid: $"timezone.{id}", name: $"timezone.{id}", intervals: Array.Empty<TimezoneInterval>(), shiftworkIntervals: Array.Empty<TimezoneShiftworkInterval>())
        };
    }


    /// <summary>
    /// Surname and patronymic come from the "surname" and "patronymic" keys of ExtendedParams, so
    /// those keys must be present. Every extended parameter, including the raw biometric strings,
    /// is also copied into the person's custom dictionary.
    /// </summary>
    internal static Person CreatePerson(User user, SprParser data, ILogger logger)
    {
        var bio = new Bio(user.ExtendedParams["surname"], user.Name, user.ExtendedParams["patronymic"]);
        var properties = new Properties(user.IsBlocked, false, user.IsApb, user.Begin, user.Expired);
        // Level ids keep their order, and each level is built afresh for every user who lists it.
        var access_data = new AccessData(user.LevelList.Select(x => createLevel(x, data, logger)).ToArray(), CreateIdentifiers(user, data, logger));
        var person = new Person(
            uid: "user." + user.Id,
            bio,
            properties,
            access_data: access_data,
            custom: new Dictionary<string, object>(user.ExtendedParams.Select(x => new KeyValuePair<string, object>(x.Key, x.Value)))
        );
        // The placeholders print name, surname and patronymic in that order, which is not the
        // order they were passed to Bio.
        logger.LogTrace(LogID, "Person created. Name: {0} {1} {2}", person.Bio.Name, person.Bio.Surname, person.Bio.Patronymic);
        return person;
    }

    /// <summary>
    /// Identifiers are appended in a fixed order: cards, photo, ZK fingerprints, Suprema
    /// fingerprints, palm veins, custom identifiers, then the PIN. Each entry is serialized to JSON
    /// only when Trace logging is on, so the serialization costs nothing otherwise.
    /// </summary>
    internal static IReadOnlyList<IIdentifier> CreateIdentifiers(User user, SprParser data, ILogger logger)
    {
        var identifiers = new List<IIdentifier>();

        // Pairs each card with its position. For user 15, the second card becomes uid
        // "user.15/card.1" with name "card.1".
        foreach (var (i, card) in user.Cards.Select((x, i) => (i, x)))
        {
            var identifier = CreateIdentifier(
                uid: $"user.{user.Id}/card.{i}",
                name: $"card.{i}",
                card: card
            );
            identifiers.Add(identifier);
            if (logger.IsEnabled(LogLevel.Trace))
            {
                logger.LogTrace(LogID, "Identifier added: {0}", JsonSerializer.Serialize(identifier));
            }
        }

        // load picture
        var picture_path = Path.Combine(PersonFolder, user.Id + ".bmp");
        // A photo is added only if "{Id}.bmp" exists when the person is built. The FileResource
        // holds only the path.
        if (File.Exists(picture_path))
        {
            var identifier = new Identifier<Picture>(
                uid: "user." + user.Id + "/picture.0",
                name: user.Id + ".bmp",
                resource: new Picture(format: "jpeg", data: new FileResource(picture_path))
            );
            identifiers.Add(identifier);
            if (logger.IsEnabled(LogLevel.Trace))
            {
                logger.LogTrace(LogID, "Identifier added: {0}", JsonSerializer.Serialize(identifier));
            }
        }

        // A missing value or empty string skips this section. JSON "null" deserializes to null and
        // falls back to an empty array.
        if (!string.IsNullOrEmpty(user.ExtendedParams["zk_fingerprints"]))
        {
            var FingerPrinters = JsonSerializer.Deserialize<ZkFingerPrint[]>(user.ExtendedParams["zk_fingerprints"]) ?? Array.Empty<ZkFingerPrint>();
            // The index is the position in the array, so null entries are skipped but still use up
            // a number. For example, [null, x] yields only "finger_zk.1" with index 1.
            for (int i = 0; i < FingerPrinters.Length; i++)
            {
                if (FingerPrinters[i] is not null)
                {
                    var identifier = new Identifier<Finger>(
                        uid: $"user.{user.Id}/finger_zk.{i}",
                        name: $"{user.Id}_fingerPrint_zk:{i}",
                        resource: new Finger(
                            brand: "zkteco",
                            index: i,
                            data: Convert.ToBase64String(FingerPrinters[i].FingerData)
                        )
                    );
                    identifiers.Add(identifier);
                    if (logger.IsEnabled(LogLevel.Trace))
                    {
                        logger.LogTrace(LogID, "Identifier added: {0}", JsonSerializer.Serialize(identifier));
                    }
                }
            }
        }

        if (!string.IsNullOrEmpty(user.ExtendedParams["suprema_fingerprints"]))
        {
            var FingerPrinters = JsonSerializer.Deserialize<SupremaFingerprintData[]>(user.ExtendedParams["suprema_fingerprints"]) ?? Array.Empty<SupremaFingerprintData>();
            // Here the counter moves only on non-null entries, so indices have no gaps: [null, a,
            // b] yields "finger_suprema.0" and ".1". The uid and name arguments are evaluated
            // before counter++ runs, so all three use the same number.
            int counter = 0;
            foreach (var fingerPrinter in FingerPrinters)
            {
                if (fingerPrinter is not null)
                {
                    var identifier = new Identifier<Finger>(
                        uid: $"user.{user.Id}/finger_suprema.{counter}",
                        name: $"{user.Id}_fingerPrint_suprema.{counter}",
                        resource: new Finger(
                            brand: "suprema",
                            index: counter++,
                            data: string.Join(' ', fingerPrinter.Template1, fingerPrinter.Template2)
                        )
                    );
                    identifiers.Add(identifier);
                    if (logger.IsEnabled(LogLevel.Trace))
                    {
                        logger.LogTrace(LogID, "Identifier added: {0}", JsonSerializer.Serialize(identifier));
                    }
                }
            }
        }

        if (!string.IsNullOrEmpty(user.ExtendedParams["palm_veins"]))
        {
            var counter = 0;
            // The value is split on single spaces, and each piece becomes one palm identifier. Two
            // adjacent spaces produce an empty piece, which is added too. As above, uid and name
            // read the counter before it is incremented.
            foreach (var palm in user.ExtendedParams["palm_veins"].Split(' '))
            {
                var identifier = new Identifier<Palm>(
                    uid: $"user.{user.Id}/palm_veins.{counter}",
                    name: $"{user.Id}_pv_.{counter}",
                    resource: new Palm(
                        type: "palm_veins",
                        index: counter++,
                        data: palm
                    )
                );
                identifiers.Add(identifier);
                if (logger.IsEnabled(LogLevel.Trace))
                {
                    logger.LogTrace(LogID, "Identifier added: {0}", JsonSerializer.Serialize(identifier));
                }
            }
        }

        // Scans every custom identifier in the parser for each user, keeping only those whose
        // UserId matches.
        IEnumerable<CustomIdentifier> custom_identifiers =
            from x in data.CustomIdentifiers where x.Value.UserId == user.Id select x.Value;
        foreach (var iid in custom_identifiers)
        {
            // The suffix keeps the Id from its first dot onward, dot included. For example, Id
            // "badge.5" for user 15 gives "user.15/custom_iid..5". An identifier type other than
            // ELSYS2_BADGE throws here, which ends identifier building for the whole user.
            var identifier = CreateIdentifier(
                uid: "user." + user.Id + "/custom_iid." + iid.Id[iid.Id.IndexOf('.')..],
                name: iid.Name,
                iid: iid
            );
            identifiers.Add(identifier);
            if (logger.IsEnabled(LogLevel.Trace))
            {
                logger.LogTrace(LogID, "Identifier added: {0}", JsonSerializer.Serialize(identifier));
            }
        }

        // A blank or whitespace-only PIN is skipped. The trace line logs only the uid, never the
        // PIN value.
        if (!string.IsNullOrWhiteSpace(user.PinCode))
        {
            var pincode = new Pin(user.PinCode);
            var identifier = new Identifier<Pin>(
                uid: $"user.{user.Id}/pin.1",
                name: "PinCode",
                resource: pincode
            );
            identifiers.Add(identifier);
            if (logger.IsEnabled(LogLevel.Trace))
            {
                logger.LogTrace(LogID, "Identifier added: {0}", $"user.{user.Id}/pin.1");
            }
        }

        return identifiers;
    }

    /// <summary>
    /// Cards are classified by facility, ignoring case. "m" or "h" becomes a sector-0 SmartCard
    /// keyed by the code. "t" becomes TouchMemory only when the code is 7 or 16 characters long.
    /// Numeric facility and code become Wiegand with format 3 when facility &gt; 255, otherwise 4:
    /// ("12","3456") gives format 4, ("300","1") gives 3. Anything else becomes Unknown with key
    /// "facility|code". The cast gives both conditional branches a common type.
    /// </summary>
    internal static IIdentifier CreateIdentifier(string uid, string name, Card card)
    {
        var result = card.Facility.ToLower() switch
        {
            "m" or "h" => new Identifier<SmartCard>(uid: uid, name: name, resource: new SmartCard(sector: 0, key: card.Code, a: "FFFFFFFFFFFF", b: "FFFFFFFFFFFF")),
            "t" when card.Code is { Length: 7 or 16 } => new Identifier<TouchMemory>(uid: uid, name: name, resource: new TouchMemory(key: card.Code)),
            _ => uint.TryParse(card.Facility, out uint facility_code) && uint.TryParse(card.Code, out uint card_code) ?
                (IIdentifier)new Identifier<Wiegand>(uid: uid, name: name, resource: new Wiegand(facility_code: facility_code, card_code: card_code, wiegand_format: facility_code > 255 ? (byte)3 : (byte)4)) :
                new Identifier<Unknown>(uid: uid, name: name, resource: new Unknown(key: card.Facility + "|" + card.Code))
        };
        return result;
    }

    /// <summary>
    /// Only the ELSYS2_BADGE type is mapped, reading its number from the "card_no" extended
    /// parameter. Any other type throws a plain Exception to the caller.
    /// </summary>
    internal static IIdentifier CreateIdentifier(string uid, string name, CustomIdentifier iid)
    {
        return iid.Type switch
        {
            "ELSYS2_BADGE" => new Identifier<SmartCard>(uid: uid, name: name, resource: new SmartCard(sector: 0, key: iid.ExtendedParams["card_no"], a: "FFFFFFFFFFFF", b: "FFFFFFFFFFFF")),
            _ => throw new Exception()
        };
    }

    /// <summary>
    /// The lowest level builder, which all Level creation ends in.
    /// </summary>
    internal static Level CreateLevel(string uid, string name, AccessPoint[] accessPoints, ILogger logger)
    {
        var level = new Level(
            uid: uid,
            name: name,
            access_points: accessPoints
        );
        logger.LogTrace(LogID, "Access level created. Name: {0}", level.Name);
        return level;
    }

    /// <summary>
    /// Access points whose (Id, Type) pair the parser does not know are dropped. Each remaining
    /// point gets uid "acr_{Id}", and its timezone id is resolved through the sentinel-aware
    /// CreateTimezone.
    /// </summary>
    internal static Level CreateLevel(string uid, string name, services.models.Level level, SprParser data, ILogger logger)
    {
        return CreateLevel(
            uid: uid,
            name: name,
            accessPoints: level.AccessPoints.Where(x => data.IsExistedACR(x.Id, x.Type)).Select(x => new AccessPoint(enroll_point: data.GetACR(x.Id, x.Type), uid: "acr_" + x.Id, timezone: CreateTimezone(x.TimeZone, data, logger))).ToArray(),
            logger: logger
        );
    }

    /// <summary>
    /// The uid is taken from the level's Number, for example "level.3".
    /// </summary>
    internal static Level CreateLevel(services.models.Level level, SprParser data, ILogger logger)
    {
        return CreateLevel(
            uid: $"level.{level.Number}",
            name: level.Name,
            level: level,
            data: data,
            logger: logger
        );
    }

    internal static Timezone CreateTimezone(string uid, string name, TimezoneInterval[] intervals, TimezoneShiftworkInterval[] shiftworkIntervals, ILogger logger)
    {
        var timezone = new Timezone(
            uid: uid,
            name: name,
            intervals: intervals,
            shiftworkIntervals: shiftworkIntervals
        );
        logger.LogTrace(LogID, "Timezone created. Name: {0}", timezone.Name);
        return timezone;
    }

    /// <summary>
    /// Interval uids are built from tz.Number, not from the uid argument, and are indexed by
    /// position. For example, Number 3 gives "timezone.3/interval.0" and
    /// "timezone.3/shiftwork_interval.0".
    /// </summary>
    internal static Timezone CreateTimezone(string uid, string name, services.models.Timezone tz, ILogger logger)
    {
        return CreateTimezone(
            uid: uid,
            name: name,
            intervals: tz.Intervals.Select((x, i) => CreateInterval(uid: $"timezone.{tz.Number}", index: i, interval: x, logger)).ToArray(),
            shiftworkIntervals: tz.ShiftworkIntervals.Select((x, i) => CreateShiftworkInterval(uid: $"timezone.{tz.Number}", index: i, interval: x, logger)).ToArray(),
            logger: logger
        );
    }

    internal static Timezone CreateTimezone(services.models.Timezone tz, ILogger logger)
    {
        return CreateTimezone(
            uid: $"timezone.{tz.Number}",
            name: tz.Name,
            tz: tz,
            logger
        );
    }

    /// <summary>
    /// Day is converted through byte into ActiveDay. Begin and end times are copied unchanged.
    /// </summary>
    internal static TimezoneInterval CreateInterval(string uid, int index, services.models.Interval interval, ILogger logger)
    {
        var obj = new TimezoneInterval(
            uid: $"{uid}/interval.{index}",
            name: $"interval_{index}",
            day: (ActiveDay)(byte)interval.Day,
            begin_time: interval.BeginTime,
            end_time: interval.EndTime
        );
        logger.LogTrace(LogID, "Timezone interval created. Name: {0}", obj.Name);
        return obj;
    }

    /// <summary>
    /// Period, start date and begin and end datetimes are copied unchanged. Only the uid and name
    /// are derived from the index.
    /// </summary>
    internal static TimezoneShiftworkInterval CreateShiftworkInterval(string uid, int index, services.models.ShiftworkInterval interval, ILogger logger)
    {
        var obj = new TimezoneShiftworkInterval(
            uid: $"{uid}/shiftwork_interval.{index}",
            name: $"shiftwork_interval_{index}",
            period: interval.Period,
            start_date: interval.StartDate,
            begin_datetime: interval.BeginDateTime,
            end_datetime: interval.EndDateTime
        );
        logger.LogTrace(LogID, "Timezone shiftwork interval created. Name: {0}", obj.Name);
        return obj;
    }

    internal static Department CreateDepartment(string uid, string name, Department[] children, Person[] people, ILogger logger)
    {
        var obj = new Department(
            uid: uid,
            name: name,
            children: children,
            people: people
        );
        logger.LogTrace(LogID, "Department created. Name: {0}", obj.Name);
        return obj;
    }

    /// <summary>
    /// People and child departments are built eagerly through ToArray. The id is compared as a
    /// string against DepId and OwnerId, and recursion continues until a department owns no others.
    /// </summary>
    internal static Department CreateDepartment(services.models.Department department, SprParser data, ILogger logger)
    {
        string id = department.Id.ToString();
        var people = getDepartmentPeople(id, data, logger).ToArray();
        var children = getChildrenDepartments(id, data, logger).ToArray();
        return CreateDepartment(
            uid: $"department.{department.Id}",
            name: department.Name,
            children: children,
            people: people,
            logger: logger
        );
    }

    /// <summary>
    /// A deferred query that scans all departments on each call, with the caller's ToArray forcing
    /// it to run. Each matching child recurses through CreateDepartment.
    /// </summary>
    private static IEnumerable<Department> getChildrenDepartments(string id, SprParser data, ILogger logger)
    {
        return from x in data.IntellectDepartments.Values
               where x.OwnerId == id
               select CreateDepartment(x, data, logger);
    }

    /// <summary>
    /// Builds a full Person, identifiers included, for each user whose DepId matches, scanning all
    /// users on each call.
    /// </summary>
    private static IEnumerable<Person> getDepartmentPeople(string id, SprParser data, ILogger logger)
    {
        return from x in data.IntellectUsers.Values
               where x.DepId == id
               select CreatePerson(x, data, logger);
    }
}
