/*
 * Holds in-memory copies of access-control objects (levels, users, time zones, departments, custom
 * identifiers and holidays), fills them from a full configuration message, and keeps them current
 * from dynamic messages. It is a single static instance: Init must run before Get or any other
 * static Init* setter, and each Init call replaces the instance along with all its data.
 * ParseSPRConfig clears the collections and parses time zones, levels, departments, persons and
 * holidays in that order. OnDynamic dispatches on the message action, upserts or removes entries,
 * and passes old and new values to onNeedDynamicEvent, which raises the event that matches their
 * runtime type. GetLevels and GetAccessPoints resolve a user's level references against the stored
 * levels.
 */
using ITV.Misc;
using log4net;
using System;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;
using SharpHandlers;


namespace SharpUtils
{
    internal class SprParser
    {
        /// <summary>
        /// Set only by Init. Get returns null before Init, and the static Init* setters throw
        /// NullReferenceException when they run before it.
        /// </summary>
        private static SprParser _instance;

        /// <summary>
        /// GetLevels and GetAccessPoints skip level entries whose id is NEVER or ALWAYS, so these
        /// ids are never looked up in IntellectLevels.
        /// </summary>
        internal const int NEVER = -2;  // Индекс уровня "Запрет"
        internal const int ALWAYS = -1; // Индекс уровня "Разрешить всегда"
        /// <summary>
        /// Key format for CustomIdentifiers, joining the type key and the id with '|'; type "A"
        /// with id "7" gives "A|7". Removal builds its key with this format, while adding uses
        /// cii.TypeIDKey, so the two must produce the same string for a removal to find its entry.
        /// </summary>
        internal static readonly string CII_TYPE_ID_FMT = "{0}|{1}";

        private IReadOnlyDictionary<int, string> _extUserParamsForFullCfg; // Доп. параметры пользователей для полной конфигурации
        private IReadOnlyList<string> _extUserParamsForDynamic; // Доп. параметры пользователй для динамики
        private IReadOnlyDictionary<int, string> _extDepParams;   // Доп. параметры отделов
        private IReadOnlyDictionary<int, string> _extTimeZoneParams;      // Доп. параметры временных зон
        private IReadOnlyDictionary<int, string> _extLevelParams;      // Доп. параметры уровней доступа
        /// <summary>
        /// Passed to every User.TryParse call, both for the full configuration and for dynamic
        /// messages. It stays null until InitCardTransform is called.
        /// </summary>
        private CardTransformFunc _cardTransformFunc;
        /// <summary>
        /// Optional hook run on each successfully parsed user before it is stored. It is invoked
        /// through ?., so leaving it unset is allowed.
        /// </summary>
        private UserPostParseFunc _userPostParseFunc;
        /// <summary>
        /// Null after Init until InitReaderTypes sets it. It is handed to both Level.TryParse
        /// overloads.
        /// </summary>
        private IReadOnlyList<string> _readerTypes;
        /// <summary>
        /// Chooses how changes to inherited levels caused by a department update are reported. The
        /// constructor sets it to Single.
        /// </summary>
        private BulkModes _usersBulkMode;

        /// <summary>
        /// These four are assigned only when ParseSPRConfig finds the matching parameter in the
        /// message. Otherwise they keep the value from an earlier call, or null.
        /// </summary>
        internal FixedParamsDataInfo UserDataInfo { get; private set; }
        internal FixedParamsDataInfo DepartmentDataInfo { get; private set; }
        internal ExtendedParamsDataInfo TimeZoneDataInfo { get; private set; }
        internal ExtendedParamsDataInfo AccessLevelDataInfo { get; private set; }
                
        internal IEnumerable<KeyValuePair<int, string>> ExtUserParamsForFullCfg { get { return _extUserParamsForFullCfg; } }
        internal IEnumerable<string> ExtUserParamsForDynamic { get { return _extUserParamsForDynamic; } }
        internal IEnumerable<KeyValuePair<int, string>> ExtDepParams { get { return _extDepParams; } }
        internal IEnumerable<KeyValuePair<int, string>> ExtTimeZoneParams { get { return _extTimeZoneParams; } }
        internal IEnumerable<KeyValuePair<int, string>> ExtLevelParams { get { return _extLevelParams; } }


        // Здесь полученные и актуальные СПРные объекты
        internal ConcurrentDictionary<int, Level> IntellectLevels { get; private set; }       // Уровни доступа
        internal ConcurrentDictionary<string, User> IntellectUsers { get; private set; }        // Пользователи
        internal ConcurrentDictionary<int, Timezone> IntellectTimeZones { get; private set; }    // Временные зоны
        internal ConcurrentDictionary<string, Department> IntellectDepartments { get; private set; } // Отделы
        internal ConcurrentDictionary<string, CustomIdentifier> CustomIdentifiers { get; private set; } // Кастомизированные идентификаторы
        internal List<DateTime> IntellectHolidays { get; private set; }            // Праздничные дни

        /// <summary>
        /// Each dynamic event carries the previous and the new object: the old value is null when
        /// an entry is added, and the new value is null when it is removed.
        /// </summary>
        internal event EventHandler<DynamicArgs<User>> OnUserDynamic;
        internal event EventHandler<DynamicArgs<Level>> OnLevelDynamic;
        internal event EventHandler<DynamicArgs<Timezone>> OnTimeZoneDynamic;
        internal event EventHandler<DynamicArgs<List<DateTime>>> OnHolidaysDynamic;
        internal event EventHandler<DynamicArgs<Department>> OnDepartmentDynamic;
        internal event EventHandler<DynamicArgs<CustomIdentifier>> OnIdentifierDynamic;
        /// <summary>
        /// Raised for PERSON_CHANGE_AREA after the stored User has already been changed in place;
        /// the args carry the area id from before the change.
        /// </summary>
        internal event EventHandler<ChangeAreaIDArgs> OnUserAreaIDChanged;
        /// <summary>
        /// Raised only in BulkModes.Pack, with one event holding every user replaced by a
        /// department update.
        /// </summary>
        internal event EventHandler<BulkDynamicArgs<User>> OnUsersLevelsChanged;

        /// <summary>
        /// Routes by the runtime type of whichever argument is non-null, testing User, Timezone,
        /// Level, List&lt;DateTime&gt;, Department and CustomIdentifier in that order. The first
        /// match whose event has subscribers fires. With T = Level, old null and new set, only
        /// OnLevelDynamic is raised, with args (null, level). A type that matches none of these
        /// branches is dropped without any event.
        /// </summary>
        private void onNeedDynamicEvent<T>(T objOld, T objNew, bool isRemoving = false)
        {
            // When both values are null there is nothing to report, so no event is raised.
            if (objOld != null || objNew != null)
            {
                if ((objOld is User || objNew is User) && OnUserDynamic != null)
                {
                    OnUserDynamic(this, new DynamicArgs<User>(objOld as User, objNew as User));
                }
                else if ((objOld is Timezone || objNew is Timezone) && OnTimeZoneDynamic != null)
                {
                    OnTimeZoneDynamic(this, new DynamicArgs<Timezone>(objOld as Timezone, objNew as Timezone));
                }
                else if ((objOld is Level || objNew is Level) && OnLevelDynamic != null)
                {
                    OnLevelDynamic(this, new DynamicArgs<Level>(objOld as Level, objNew as Level));
                }
                else if ((objOld is List<DateTime> || objNew is List<DateTime>) && OnHolidaysDynamic != null)
                {
                    OnHolidaysDynamic(this, new DynamicArgs<List<DateTime>>(objOld as List<DateTime>, objNew as List<DateTime>));
                }
                else if ((objOld is Department || objNew is Department) && OnDepartmentDynamic != null)
                {
                    OnDepartmentDynamic(this, new DynamicArgs<Department>(objOld as Department, objNew as Department));
                }
                else if ((objOld is CustomIdentifier || objNew is CustomIdentifier) && OnIdentifierDynamic != null)
                {
                    OnIdentifierDynamic(this, new DynamicArgs<CustomIdentifier>(objOld as CustomIdentifier, objNew as CustomIdentifier));
                }
            }
        }

        /// <summary>
        /// Applies a SETUP_CII or SETUP_DELCII message to CustomIdentifiers. Both objtype and objid
        /// must be present. A removal deletes the entry under "objtype|objid". An add or update
        /// needs the prefix parameter to parse into a type key equal to objtype plus the identifier
        /// names, then upserts the parsed identifier and reports it together with any previous
        /// entry.
        /// </summary>
        private void processCIIDynamicMessage(ITV.Misc.Msg message, bool remove)
        {
            string typeKey = message.GetParam("objtype");
            string idKey = message.GetParam("objid");

            // A message that lacks either key is ignored, with no change and no event.
            if (string.IsNullOrWhiteSpace(typeKey) || string.IsNullOrWhiteSpace(idKey))
                return;

            if (remove)
            {
                CustomIdentifier old;
                // The event fires only when an entry under that key actually existed.
                if (CustomIdentifiers.TryRemove(string.Format(CII_TYPE_ID_FMT, typeKey, idKey), out old))
                    onNeedDynamicEvent(old, null);
                return;
            }

            string prefix;
            IReadOnlyList<string> identNames;

            // The prefix parameter holds the type key and the identifier parameter names. A parse
            // failure, or a type different from objtype, drops the message.
            if (!CustomIdentifier.TryParseTypeAndParamNames(message.GetParam("prefix"), out prefix, out identNames) ||
                prefix != typeKey)
                return;

            CustomIdentifier cii = CustomIdentifier.Parse(message, identNames);
            if (cii == null)
                return;

            CustomIdentifier cii_old;
            // When no entry exists, cii_old stays null, so the event reports an add rather than an
            // update.
            CustomIdentifiers.TryGetValue(cii.TypeIDKey, out cii_old);
            CustomIdentifiers[cii.TypeIDKey] = cii;
            onNeedDynamicEvent(cii_old, cii);
        }

        /// <summary>
        /// Динамически изменяет доступы и СПР узлов
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="coreSender">IMessageSender для обратной связи с ядром</param>
        internal bool OnDynamic(Msg message, IMessageSender coreSender)
        {
            // Returns true for every action listed here, even when parsing fails or nothing
            // changes, and returns false only for actions this switch does not handle.
            switch (message.Action)
            {
                case "SETUP_LEVEL":
                    Level level;
                    if (Level.TryParse(message, _readerTypes, out level))
                    {
                        Level old_level;
                        // The old value is read before the indexer overwrites it, so the event can
                        // carry both versions; a first-time level yields (null, level).
                        IntellectLevels.TryGetValue(level.Number, out old_level);
                        IntellectLevels[level.Number] = level;
                        onNeedDynamicEvent(old_level, level);
                    }
                    return true;

                case "SETUP_DELLEVEL":
                    Level removed_level;
                    // The level number is read as an int because IntellectLevels is keyed by int;
                    // an unknown number removes nothing and raises no event.
                    if (IntellectLevels.TryRemove(message.GetParamAsInt32("level"), out removed_level))
                        onNeedDynamicEvent(removed_level, null);
                    return true;

                case "SETUP_PERSON":
                    User user;
                    // The message is passed by ref, so User.TryParse may replace the message
                    // variable. Dynamic parsing uses _extUserParamsForDynamic, whereas the
                    // full-configuration path calls the overload without extra parameters.
                    if (User.TryParse(ref message, _cardTransformFunc, _extUserParamsForDynamic, out user))
                    {
                        User old_user;
                        IntellectUsers.TryGetValue(user.Id, out old_user);
                        // The hook runs before the user is stored and before the event, so both
                        // lookups and subscribers see the post-processed user.
                        _userPostParseFunc?.Invoke(user);
                        IntellectUsers[user.Id] = user;
                        onNeedDynamicEvent(old_user, user);
                    }
                    return true;

                case "SETUP_DELPERSON":
                    // When core_reassign is present, the user is removed only if its value is 0;
                    // any other value is acknowledged with no change. Without core_reassign,
                    // nothing is removed here. Instead an IS_USER_REMOVED query goes back through
                    // coreSender, and the actual removal waits for a USER_REMOVED message.
                    if (message.ContainsParam("core_reassign"))
                    {
                        User delUser;
                        if (message.GetParamAsInt32("core_reassign") == 0 && IntellectUsers.TryRemove(message.GetParam("person_id"), out delUser))
                            onNeedDynamicEvent(delUser, null);
                        return true;
                    }

                    // The parameter string has the form name<value>, so person_id 42 becomes
                    // "person_id<42>". The reply keeps the source type and id of the incoming
                    // message.
                    Msg msg = new Msg(message.SourceType, message.SourceId, "IS_USER_REMOVED", string.Format("{0}<{1}>", "person_id", message.GetParamAsInt32("person_id")));
                    coreSender.SendMsg(ref msg);
                    return true;

                case "USER_REMOVED":
                    User remUser;
                    if (IntellectUsers.TryRemove(message.GetParam("person_id"), out remUser))
                        onNeedDynamicEvent(remUser, null);
                    return true;

                case "SETUP_TIMEZONE":
                    Timezone timezone;
                    if (Timezone.TryParse(message, out timezone))
                    {
                        Timezone old_timezone;
                        IntellectTimeZones.TryGetValue(timezone.Number, out old_timezone);
                        IntellectTimeZones[timezone.Number] = timezone;
                        onNeedDynamicEvent(old_timezone, timezone);
                    }
                    return true;

                case "SETUP_DELTIMEZONE":
                    Timezone removed_timezone;
                    // Time zones are keyed by int, so the time_zone parameter is read as an int.
                    if (IntellectTimeZones.TryRemove(message.GetParamAsInt32("time_zone"), out removed_timezone))
                        onNeedDynamicEvent(removed_timezone, null);
                    return true;

                case "SETUP_HOLIDAY":
                    // The whole list is replaced rather than edited, so the old reference still
                    // holds the previous dates for the event. The event fires on every
                    // SETUP_HOLIDAY, because both lists are non-null.
                    var old_holidays = IntellectHolidays;
                    IntellectHolidays = parseHolidays(message);
                    onNeedDynamicEvent(old_holidays, IntellectHolidays);
                    return true;

                case "PERSON_CHANGE_AREA":
                    User change_area;
                    // An unknown person_id is ignored. A known user is not replaced: its AreaID is
                    // changed on the stored object, so the object in the event already holds the
                    // new area.
                    if (IntellectUsers.TryGetValue(message.GetParam("person_id"), out change_area))
                    {
                        string beforeAreaID = change_area.AreaID;
                        change_area.AreaID = message.GetParam("area_id");
                        OnUserAreaIDChanged?.Invoke(this, new ChangeAreaIDArgs(change_area, beforeAreaID));
                    }
                    return true;

                case "SETUP_DEPARTMENT":
                    Department department;
                    if (Department.TryParse(message, out department))
                    {
                        Department old_department;
                        IntellectDepartments.TryGetValue(department.Id, out old_department);

                        // Only a core_reassign message with obj_action "update" and levels_changed
                        // "1" re-derives inherited levels. This runs before the department is
                        // stored, so IntellectDepartments still holds the previous department at
                        // that point.
                        if (message.ContainsParam("core_reassign"))
                        {
                            string action = message.GetParam("obj_action");
                            bool needUpdate = (message.GetParam("levels_changed") == "1");

                            if ((action == "update") && needUpdate)
                                changeInheritedUsersByDepatment(department);
                        }

                        IntellectDepartments[department.Id] = department;
                        this.onNeedDynamicEvent(old_department, department);
                    }
                    return true;

                case "SETUP_DELDEPARTMENT":
                    Department removed_department;
                    // Departments are keyed by the string department parameter, unlike levels and
                    // time zones, which use int keys.
                    if (IntellectDepartments.TryRemove(message.GetParam("department"), out removed_department))
                        onNeedDynamicEvent(removed_department, null);
                    return true;

                case "SETUP_CII":
                    processCIIDynamicMessage(message, false);
                    return true;

                case "SETUP_DELCII":
                    processCIIDynamicMessage(message, true);
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Lazy iterator: nothing runs until the result is enumerated, and lookups use
        /// IntellectLevels as it is at that moment. A null user yields nothing. NEVER and ALWAYS
        /// entries are skipped, and so are inactive ones when activeOnly is set. Level ids with no
        /// stored Level are dropped silently. Results follow the order of user.Levels.
        /// </summary>
        internal IEnumerable<Level> GetLevels(User user, bool activeOnly = true)
        {
            if (user == null) yield break;

            foreach (var levelInfo in activeOnly ?
                user.Levels.Where(l => l.Id != NEVER && l.Id != ALWAYS && l.IsActive) :
                user.Levels.Where(l => l.Id != NEVER && l.Id != ALWAYS))
            {
                Level level;
                if (IntellectLevels.TryGetValue(levelInfo.Id, out level))
                {
                    yield return level;
                }
            }
        }

        /// <summary>
        /// Uses the same filtering as GetLevels but flattens each resolved level into its access
        /// points. An access point present in two levels is yielded twice, since nothing removes
        /// duplicates.
        /// </summary>
        internal IEnumerable<Level.AccessPoint> GetAccessPoints(User user, bool activeOnly = true)
        {
            if (user == null) yield break;

            foreach (var levelInfo in activeOnly ?
                user.Levels.Where(l => l.Id != NEVER && l.Id != ALWAYS && l.IsActive) :
                user.Levels.Where(l => l.Id != NEVER && l.Id != ALWAYS))
            {
                Level level;
                if (!IntellectLevels.TryGetValue(levelInfo.Id, out level)) continue;

                foreach (var accessPoint in level.AccessPoints)
                    yield return accessPoint;
            }
        }

        /// <summary>
        /// Single raises one OnUserDynamic per replaced user, and Pack raises one
        /// OnUsersLevelsChanged for all of them. Ignore has no case in the switch, so users are
        /// still replaced in IntellectUsers but no event is raised.
        /// </summary>
        internal enum BulkModes
        {
            Single = 0,
            Pack   = 1,
            Ignore = 2
        }

        /// <summary>
        /// Passed to User.TryParse as the card transform; it takes a source card and returns a
        /// card.
        /// </summary>
        internal delegate User.Card CardTransformFunc(User.Card source);
        internal delegate void UserPostParseFunc(User source);


        /// <summary>
        /// Tried by TryParseExact in both holiday parsers, with a null provider, which means the
        /// current culture. The formats accept day-month-year with dashes or dots and a two- or
        /// four-digit year; only the dashed four-digit form also takes a time.
        /// </summary>
        private readonly string[] _dtFormats = { "dd-MM-yyyy", "dd-MM-yy", "dd-MM-yyyy HH:mm:ss", "dd.MM.yyyy", "dd.MM.yy" };


        /// <summary>
        /// Конструктор
        /// </summary>
        private SprParser()
        {
            _usersBulkMode = BulkModes.Single;
        }

        /// <summary>
        /// Builds a fresh instance with empty collections and replaces any earlier one, so a
        /// reference taken earlier from Get keeps pointing at the old data. Null dictionaries
        /// become empty ones. Reader types go back to null, and time zone and level extra
        /// parameters go back to empty, so any Init* calls must be repeated after each Init.
        /// </summary>
        internal static void Init(Dictionary<int, string> extUserParamsForFullCfg = null, Dictionary<int, string> extDepParams = null, List<string> extUserParamsForDynamic = null)
        {
            _instance = new SprParser();
            _instance.IntellectDepartments = new ConcurrentDictionary<string, Department>();
            _instance.IntellectTimeZones = new ConcurrentDictionary<int, Timezone>();
            _instance.IntellectLevels = new ConcurrentDictionary<int, Level>();
            _instance.IntellectUsers = new ConcurrentDictionary<string, User>();
            _instance.CustomIdentifiers = new ConcurrentDictionary<string, CustomIdentifier>();
            _instance.IntellectHolidays = new List<DateTime>();

            _instance._extUserParamsForFullCfg = extUserParamsForFullCfg ?? new Dictionary<int, string>();
            _instance._extDepParams = extDepParams ?? new Dictionary<int, string>();
            // When no dynamic list is given, it defaults to a list of the values of the
            // full-configuration map.
            _instance._extUserParamsForDynamic = extUserParamsForDynamic ?? _instance._extUserParamsForFullCfg.Values.ToList();
            _instance._extTimeZoneParams = new Dictionary<int, string>();
            _instance._extLevelParams = new Dictionary<int, string>();
            _instance._readerTypes = null;
        }

        internal static void InitUsersBulkMode(BulkModes mode)
        {
            _instance._usersBulkMode = mode;
        }

        internal static void InitReaderTypes(params string[] types)
        {
            // Passing no arguments gives an empty list rather than null. Passing an explicit null
            // array makes ToList throw ArgumentNullException.
            _instance._readerTypes = types.ToList();
        }

        internal static void InitTimeZoneExParams(Dictionary<int, string> extTimeZoneParams)
        {
            _instance._extTimeZoneParams = extTimeZoneParams ?? new Dictionary<int, string>();
        }

        internal static void InitAccessLevelExParams(Dictionary<int, string> extLevelParams)
        {
            _instance._extLevelParams = extLevelParams ?? new Dictionary<int, string>();
        }

        internal static void InitCardTransform(CardTransformFunc transformFunc)
        {
            // A null delegate throws ArgumentNullException and leaves the previous delegate in
            // place.
            _instance._cardTransformFunc = transformFunc ?? throw new ArgumentNullException("Delegate transformFunc cann`t be null");
        }

        internal static void InitUserPostParseFunc(UserPostParseFunc postParseFunc)
        {
            _instance._userPostParseFunc = postParseFunc ?? throw new ArgumentNullException("Delegate postParseFunc cann`t be null");
        }

        /// <summary>
        /// Returns null before the first Init, and returns the newest instance after any re-Init.
        /// </summary>
        internal static SprParser Get()
        {
            return _instance;
        }

        /// <summary>
        /// Парсинг полной конфигурации временных зон, уровней доступа, БД персонала
        /// </summary>
        /// <param name="fullMessage">Сообщение с конфигурацией</param>
        internal void ParseSPRConfig(Msg fullMessage, string timeZonesParamName = "time_zones", string levelsParamName = "access_levels", string usersParamName = "accounts", string departmentsParamName = "departments", string holidaysParamName = "holidays")
        {
            if (fullMessage.ContainsParam(usersParamName))
                UserDataInfo = FixedParamsDataInfo.GetInfoFromMessage(fullMessage, usersParamName);

            if (fullMessage.ContainsParam(departmentsParamName))
                DepartmentDataInfo = FixedParamsDataInfo.GetInfoFromMessage(fullMessage, departmentsParamName);

            if (fullMessage.ContainsParam(timeZonesParamName))
                TimeZoneDataInfo = ExtendedParamsDataInfo.GetInfoFromMessage(fullMessage, timeZonesParamName);

            if (fullMessage.ContainsParam(levelsParamName))
                AccessLevelDataInfo = ExtendedParamsDataInfo.GetInfoFromMessage(fullMessage, levelsParamName);

            IntellectDepartments.Clear();
            IntellectTimeZones.Clear();
            IntellectLevels.Clear();
            IntellectUsers.Clear();
            IntellectHolidays.Clear();

            parseTimeZones(fullMessage.GetParam(timeZonesParamName));
            parseLevels(fullMessage.GetParam(levelsParamName));
            parseDepartments(fullMessage.GetParam(departmentsParamName));
            parsePersons(fullMessage.GetParam(usersParamName));
            parseHolidays(fullMessage.GetParam(holidaysParamName));

            // Чтобы в дальнейшем не занимать дополнительную память
            fullMessage.RemoveParam(timeZonesParamName);
            fullMessage.RemoveParam(levelsParamName);
            fullMessage.RemoveParam(departmentsParamName);
            fullMessage.RemoveParam(usersParamName);
            fullMessage.RemoveParam(holidaysParamName);

            GC.Collect();
        }

        internal void ParseCustomIdentifiers(Msg fullMessage, params string[] ciiDataParamNames)
        {
            // Clears all identifiers first, then parses each named parameter in turn. When a
            // TypeIDKey repeats across parameters, TryAdd keeps the entry already stored.
            CustomIdentifiers.Clear();
            ciiDataParamNames.ToList().ForEach(pn => parseCustomIdentifiers(fullMessage.GetParam(pn)));
        }

        /// <summary>
        /// Парсер временных зон
        /// </summary>
        /// <param name="str">Временые зоны</param>
        private void parseTimeZones(string str)
        {
            // foreach over an AsParallel query runs the loop body on the calling thread, while the
            // order of items is not preserved. With duplicate numbers TryAdd keeps one entry, and
            // it is not necessarily the first one in the string. Unparseable entries are skipped.
            if (!string.IsNullOrEmpty(str))
            {
                foreach (string timeZone in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
                {
                    Timezone newTimeZone;

                    if (Timezone.TryParse(timeZone, out newTimeZone))
                    {
                        IntellectTimeZones.TryAdd(newTimeZone.Number, newTimeZone);
                    }
                }
            }
        }

        /// <summary>
        /// Парсер уровней доступа
        /// </summary>
        /// <param name="str">Уровни доступа</param>
        private void parseLevels(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                // Same pattern as parseTimeZones, except that Level.TryParse also receives
                // _readerTypes, which may be null.
                foreach (string level in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
                {
                    Level newLevel;

                    if (Level.TryParse(level, _readerTypes, out newLevel))
                    {
                        IntellectLevels.TryAdd(newLevel.Number, newLevel);
                    }
                }
            }
        }

        /// <summary>
        /// Парсер отделов
        /// </summary>
        /// <param name="str">Параметр с доп.полями</param>
        private void parseDepartments(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                // Same pattern as parseTimeZones, with entries keyed by department Id.
                foreach (string department in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
                {
                    Department newDepartment;
                    if (Department.TryParse(department, out newDepartment))
                    {
                        IntellectDepartments.TryAdd(newDepartment.Id, newDepartment);
                    }
                }
            }
        }

        /// <summary>
        /// База персонала
        /// </summary>
        /// <param name="str">БД персонала</param>
        private void parsePersons(string str)
        {
            // Walks the string record by record with IndexOf instead of Split. length holds the
            // end index of the record, not its length. With separator S and "aSb": the first pass
            // finds S at 1, takes "a" and sets start to 2. The second pass finds no separator, so
            // the end becomes 3, it takes "b", and start becomes 4, which ends the loop. A
            // trailing separator adds no empty record, but two adjacent separators pass "" to
            // User.TryParse.
            if (string.IsNullOrEmpty(str)) return;

            int start = 0;
            while (start < str.Length)
            {
                int length = str.IndexOf(SeparatorConfig.SEPARATOR1, start);

                if (length == -1)
                {
                    if (start < str.Length)
                    {
                        length = str.Length;
                    }
                    else
                    {
                        return;
                    }
                }

                string newUser = str.Substring(start, length - start);

                start = length + 1;

                User user;
                // The loop is sequential, so when ids repeat, TryAdd keeps the first user in
                // string order. The post-parse hook still runs on a rejected duplicate.
                if (User.TryParse(newUser, _cardTransformFunc, out user))
                {
                    _userPostParseFunc?.Invoke(user);
                    IntellectUsers.TryAdd(user.Id, user);
                }
            }
        }

        /// <summary>
        /// Reads day0, day1 and so on until the first index that is missing. An unparseable value
        /// is skipped without stopping the scan, but a gap ends it: with day0, day1 and day3, day3
        /// is never read.
        /// </summary>
        private List<DateTime> parseHolidays(Msg sprMessage)
        {
            List<DateTime> retList = new List<DateTime>();
            DateTime tempDT;

            for (int i = 0; sprMessage.ContainsParam($"day{i}"); i++)
            {
                if (DateTime.TryParseExact(sprMessage.GetParam($"day{i}"), _dtFormats, null, DateTimeStyles.None, out tempDT))
                {
                    retList.Add(tempDT);
                }
            }

            return retList;
        }

        /// <summary>
        /// Appends to the current IntellectHolidays list. The Add calls run on the calling thread
        /// inside foreach, but AsParallel may change the order of the dates.
        /// </summary>
        private void parseHolidays(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                DateTime tempDT;
                foreach (string day in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
                {
                    if (DateTime.TryParseExact(day, _dtFormats, null, DateTimeStyles.None, out tempDT))
                    {
                        IntellectHolidays.Add(tempDT);
                    }
                }
            }
        }

        //имя:тип данных:яз;имя:тип данных:яз;...<тип1=доп.имя:доп.имя:доп.имя…;тип2
        private void parseCustomIdentifiers(string str)
        {
            // A null or empty string leaves CustomIdentifiers unchanged.
            if (string.IsNullOrEmpty(str)) return;

            string[] arr = str.Split(SeparatorConfig.CII_PARAM_NAMES_DELIM);

            // The string must split into exactly a header part and a data part; any other count
            // drops the whole parameter.
            if (arr.Length != 2) return;

            string typeKey;
            IReadOnlyList<string> identNames;
            if (!CustomIdentifier.TryParseTypeAndParamNames(arr[0], out typeKey, out identNames)) return;

            // Тип=данные;Тип=данные;...
            foreach (string tmp in arr[1].Split(SeparatorConfig.CII_INSTANCE_DELIM).AsParallel())
            {
                // Every instance shares the type key and identifier names taken from the header.
                // Entries that fail to parse come back null and are skipped.
                CustomIdentifier cii = CustomIdentifier.Parse(typeKey, identNames, tmp);
                if (cii != null)
                    CustomIdentifiers.TryAdd(cii.TypeIDKey, cii);
            }
        }

        /*       Перемещение пользователей в другие отделы в результате изменения актуального
               */
        private void changeInheritedUsersByDepatment(Department actual)
        {
            var changed = new List<Tuple<User, User>>();

            // Выберем подходящие
            foreach (var u in IntellectUsers.Values.Where(u =>
                (u.DepId == actual.Id) && u.Levels.Any(l => l.Inherited)))
            {
                changed.Add(Tuple.Create(u, u.ChangeInheritedLevels(actual)));
            }

            // If no user matched, nothing is written and no event is raised, even in Pack mode.
            if (changed.Count <= 0) return;

            // Обновление внутренней коллекции
            changed.ForEach(t => IntellectUsers[t.Item1.Id] = t.Item2);

            switch (_usersBulkMode)
            {
                case BulkModes.Single:
                    {
                        changed.ForEach(t => onNeedDynamicEvent<User>(t.Item1, t.Item2));
                        break;
                    }

                case BulkModes.Pack:
                    {
                        OnUsersLevelsChanged?.Invoke(this, new BulkDynamicArgs<User>(changed));
                        break;
                    }
            }
        }

    }
}
