/*
 * Keeps an in-memory copy of access configuration (levels, users, time zones, departments,
 * holidays and custom identifiers), built from a full configuration message and then kept current
 * by incremental messages. One static instance is created by Init, adjusted by the Init* setters
 * and returned by Get; Init must run first, because every setter dereferences the instance.
 * ParseSPRConfig and ParseCustomIdentifiers rebuild the stores from scratch without raising
 * events. OnDynamic then applies one action per message and reports the old and new values through
 * onNeedDynamicEvent. GetLevels and GetAccessPoints resolve a user's level references against the
 * stored levels.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ITV.Misc;
using SharpHandlers;

namespace SharpUtils
{
    internal class SprParser
    {
        #region Вложенные типы и константы

        /// <summary>
        /// Special level ids. GetLevels and GetAccessPoints filter them out before looking anything
        /// up in IntellectLevels.
        /// </summary>
        internal const int NEVER = -2;
        internal const int ALWAYS = -1;

        /// <summary>
        /// Key format for CustomIdentifiers, type and id joined by a bar: type "x" and id "7" give
        /// "x|7". Removal builds its key this way, so it only finds entries whose TypeIDKey has the
        /// same form.
        /// </summary>
        internal static readonly string CII_TYPE_ID_FMT = "{0}|{1}";
        /// <summary>
        /// Holiday formats passed together to TryParseExact, which succeeds if any one of them
        /// matches; the null provider means the current culture is used. Only the format with
        /// HH:mm:ss keeps a time of day.
        /// </summary>
        private readonly string[] _dtFormats = new string[]
        {
            "dd-MM-yyyy", "dd-MM-yy",
            "dd-MM-yyyy HH:mm:ss", "dd.MM.yyyy", "dd.MM.yy"
        };

        /// <summary>
        /// Chooses how changeInheritedUsersByDepatment reports changed users. Single raises one
        /// OnUserDynamic per user, Pack raises one OnUsersLevelsChanged carrying all the pairs, and
        /// Ignore only updates the store.
        /// </summary>
        internal enum BulkModes { Single, Pack, Ignore }
        /// <summary>
        /// Passed into both User.TryParse calls, so it is applied to users from the full config and
        /// to users from dynamic messages.
        /// </summary>
        internal delegate User.Card CardTransformFunc(User.Card source);
        /// <summary>
        /// Run on each parsed user before it is stored, so both the stored object and the event see
        /// its changes.
        /// </summary>
        internal delegate void UserPostParseFunc(User source);

        #endregion

        #region Свойства, поля, события

        /// <summary>
        /// Created by Init; it stays null until Init has been called.
        /// </summary>
        private static SprParser _instance;

        // для одиночного события при запросе полного конфига
        private IReadOnlyDictionary<int, string> _extUserParamsForFullCfg;
        // для бесчисленных событий при запросе динамики
        private IReadOnlyList<string> _extUserParamsForDynamic;
        /// <summary>
        /// Init and the dedicated setters replace a null argument with an empty dictionary, so
        /// these fields are never left null once Init has run.
        /// </summary>
        private IReadOnlyDictionary<int, string> _extDepParams;
        private IReadOnlyDictionary<int, string> _extTimeZoneParams;
        private IReadOnlyDictionary<int, string> _extLevelParams;

        /// <summary>
        /// Null until InitCardTransform is called.
        /// </summary>
        private CardTransformFunc _cardTransformFunc;
        private UserPostParseFunc _userPostParseFunc;
        /// <summary>
        /// Set to null by Init and filled only by InitReaderTypes; it is handed to both
        /// Level.TryParse overloads.
        /// </summary>
        private IReadOnlyList<string> _readerTypes;

        /// <summary>
        /// Defaults to Single in the constructor until InitUsersBulkMode changes it.
        /// </summary>
        private BulkModes _usersBulkMode;

        /// <summary>
        /// Set only when the full message carries the matching parameter; otherwise the value from
        /// an earlier ParseSPRConfig call, or null, is kept.
        /// </summary>
        internal FixedParamsDataInfo UserDataInfo { get; private set; }
        internal FixedParamsDataInfo DepartmentDataInfo { get; private set; }
        internal ExtendedParamsDataInfo TimeZoneDataInfo { get; private set; }
        internal ExtendedParamsDataInfo AccessLevelDataInfo { get; private set; }

        /// <summary>
        /// Read-only views of the extended parameter collections that Init and the
        /// InitTimeZoneExParams and InitAccessLevelExParams setters configure.
        /// </summary>
        internal IEnumerable<KeyValuePair<int, string>> ExtUserParamsForFullCfg => _extUserParamsForFullCfg;
        internal IEnumerable<string> ExtUserParamsForDynamic => _extUserParamsForDynamic;
        internal IEnumerable<KeyValuePair<int, string>> ExtDepParams => _extDepParams;
        internal IEnumerable<KeyValuePair<int, string>> ExtTimeZoneParams => _extTimeZoneParams;
        internal IEnumerable<KeyValuePair<int, string>> ExtLevelParams => _extLevelParams;

        /// <summary>
        /// Levels and time zones are keyed by number, users and departments by string id, and
        /// identifiers by the type|id key.
        /// </summary>
        internal ConcurrentDictionary<int, Level> IntellectLevels { get; private set; }
        internal ConcurrentDictionary<string, User> IntellectUsers { get; private set; }
        internal ConcurrentDictionary<int, Timezone> IntellectTimeZones { get; private set; }
        internal ConcurrentDictionary<string, Department> IntellectDepartments { get; private set; }
        internal ConcurrentDictionary<string, CustomIdentifier> CustomIdentifiers { get; private set; }
        /// <summary>
        /// SETUP_HOLIDAY replaces the whole list instead of changing it in place, so a reader that
        /// holds the old list keeps its old contents.
        /// </summary>
        internal List<DateTime> IntellectHolidays { get; private set; }

        /// <summary>
        /// Raised synchronously on the thread that calls OnDynamic, the path that drives every
        /// dynamic update here.
        /// </summary>
        internal event EventHandler<DynamicArgs<User>> OnUserDynamic;
        internal event EventHandler<DynamicArgs<Level>> OnLevelDynamic;
        internal event EventHandler<DynamicArgs<Timezone>> OnTimeZoneDynamic;
        internal event EventHandler<DynamicArgs<List<DateTime>>> OnHolidaysDynamic;
        internal event EventHandler<DynamicArgs<Department>> OnDepartmentDynamic;
        internal event EventHandler<DynamicArgs<CustomIdentifier>> OnIdentifierDynamic;
        internal event EventHandler<ChangeAreaIDArgs> OnUserAreaIDChanged;
        internal event EventHandler<BulkDynamicArgs<User>> OnUsersLevelsChanged;

        #endregion

        #region Методы обработки событий

        /// <summary>
        /// Dispatches on the runtime type of whichever argument is not null, so a removal passes
        /// (old, null) and an addition passes (null, new). Only the first branch whose type matches
        /// and that has subscribers fires; if that event has no handler, nothing is raised.
        /// </summary>
        private void onNeedDynamicEvent<T>(T objOld, T objNew, bool isRemoving = false)
        {
            // With neither value there is nothing to report.
            if (objOld == null && objNew == null) { return; }
            // Access Level / Назначения ключей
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
            // Департамент
            else if ((objOld is Department || objNew is Department) && OnDepartmentDynamic != null)
            {
                OnDepartmentDynamic(this, new DynamicArgs<Department>(objOld as Department, objNew as Department));
            }
            else if ((objOld is CustomIdentifier || objNew is CustomIdentifier) && OnIdentifierDynamic != null)
            {
                OnIdentifierDynamic(this, new DynamicArgs<CustomIdentifier>(objOld as CustomIdentifier, objNew as CustomIdentifier));
            }
        }

        /// <summary>
        /// A removal needs only objtype and objid. An add or update also needs the prefix parameter
        /// to parse, and its type prefix must equal objtype; otherwise the message is ignored.
        /// </summary>
        private void processCIIDynamicMessage(Msg message, bool remove)
        {
            string objType = message.GetParam("objtype");
            string objID = message.GetParam("objid");
            if (string.IsNullOrWhiteSpace(objType) || string.IsNullOrWhiteSpace(objID)) { return; }

            if (remove)
            {
                CustomIdentifier cii;
                // For objtype "x" and objid "7", this looks up the key "x|7".
                if (CustomIdentifiers.TryRemove(string.Format(CII_TYPE_ID_FMT, objType, objID), out cii))
                {
                    onNeedDynamicEvent(cii, null);
                }
                return;
            }

            IReadOnlyList<string> paramNames;
            string typePrefix;
            if (!CustomIdentifier.TryParseTypeAndParamNames(message.GetParam("prefix"), out typePrefix, out paramNames))
            { return; }
            // A prefix that describes a different type than objtype leaves the store unchanged.
            if (typePrefix != objType) { return; }

            var newValue = CustomIdentifier.Parse(message, paramNames);
            if (newValue != null)
            {
                CustomIdentifier oldValue;
                // oldValue stays null for a new identifier, so the event reports an addition. It
                // is read before the overwrite so the event can carry the previous value.
                CustomIdentifiers.TryGetValue(newValue.TypeIDKey, out oldValue);
                CustomIdentifiers[newValue.TypeIDKey] = newValue;
                onNeedDynamicEvent(oldValue, newValue);
            }
        }

        #endregion

        #region Динамика

        /// <summary>
        /// Returns true for any recognised action, even when parsing fails or nothing changes. It
        /// returns false only for unknown actions, so the caller can route those elsewhere.
        /// </summary>
        internal bool OnDynamic(Msg message, IMessageSender coreSender)
        {
            switch (message.Action)
            {
                case "SETUP_LEVEL":
                    Level level;
                    if (Level.TryParse(message, _readerTypes, out level))
                    {
                        Level old;
                        // The previous level is read before the replacement so listeners receive
                        // both the old and the new value.
                        IntellectLevels.TryGetValue(level.Number, out old);
                        IntellectLevels[level.Number] = level;
                        onNeedDynamicEvent(old, level);
                    }
                    break;
                case "SETUP_DELLEVEL":
                    Level removedLevel;
                    if (IntellectLevels.TryRemove(message.GetParamAsInt32("level"), out removedLevel))
                    {
                        onNeedDynamicEvent(removedLevel, null);
                    }
                    break;
                case "SETUP_PERSON":
                    User user;
                    // The message is passed by ref, so TryParse may reassign it. The dynamic path
                    // uses the _extUserParamsForDynamic name list, not the full-config dictionary.
                    if (User.TryParse(ref message, _cardTransformFunc, _extUserParamsForDynamic, out user))
                    {
                        User old;
                        IntellectUsers.TryGetValue(user.Id, out old);
                        // The post-parse hook runs before the store is updated and before the
                        // event is raised.
                        if (_userPostParseFunc != null) { _userPostParseFunc(user); }
                        IntellectUsers[user.Id] = user;
                        onNeedDynamicEvent(old, user);
                    }
                    break;
                case "SETUP_DELPERSON":
                    // When core_reassign is present, only the value 0 removes the user and any
                    // other value keeps it. When it is absent, nothing is removed here; the user
                    // stays until a USER_REMOVED message arrives.
                    if (message.ContainsParam("core_reassign"))
                    {
                        User removedPerson;
                        if (message.GetParamAsInt32("core_reassign") == 0)
                        {
                            if (IntellectUsers.TryRemove(message.GetParam("person_id"), out removedPerson))
                            {
                                onNeedDynamicEvent(removedPerson, null);
                            }
                        }
                    }
                    else
                    {
                        // The check message carries the id as "person_id<N>"; an id of 15 gives
                        // "person_id<15>".
                        var checkMsg = new Msg(message.SourceType, message.SourceId, "IS_USER_REMOVED",
                            string.Format("{0}<{1}>", "person_id", message.GetParamAsInt32("person_id")));
                        coreSender.SendMsg(ref checkMsg);
                    }
                    break;
                case "USER_REMOVED":
                    User removedUser;
                    if (IntellectUsers.TryRemove(message.GetParam("person_id"), out removedUser))
                    {
                        onNeedDynamicEvent(removedUser, null);
                    }
                    break;
                case "SETUP_TIMEZONE":
                    Timezone timeZone;
                    if (Timezone.TryParse(message, out timeZone))
                    {
                        Timezone old;
                        IntellectTimeZones.TryGetValue(timeZone.Number, out old);
                        IntellectTimeZones[timeZone.Number] = timeZone;
                        onNeedDynamicEvent(old, timeZone);
                    }
                    break;
                case "SETUP_DELTIMEZONE":
                    Timezone removedTimeZone;
                    if (IntellectTimeZones.TryRemove(message.GetParamAsInt32("time_zone"), out removedTimeZone))
                    {
                        onNeedDynamicEvent(removedTimeZone, null);
                    }
                    break;
                case "SETUP_HOLIDAY":
                    // The list is swapped rather than edited; the previous list goes out as
                    // objOld. New entries come from day0, day1 and onward parameters.
                    var oldHolidays = IntellectHolidays;
                    IntellectHolidays = parseHolidays(message);
                    onNeedDynamicEvent(oldHolidays, IntellectHolidays);
                    break;
                case "PERSON_CHANGE_AREA":
                    User targetUser;
                    // An unknown person_id is ignored and raises no event. The area is changed on
                    // the stored User object itself, so every holder of that object sees the new
                    // value; the event carries the previous area string.
                    if (IntellectUsers.TryGetValue(message.GetParam("person_id"), out targetUser))
                    {
                        var oldValue = targetUser.AreaID;
                        targetUser.AreaID = message.GetParam("area_id");
                        if (OnUserAreaIDChanged != null) { OnUserAreaIDChanged(this, new ChangeAreaIDArgs(targetUser, oldValue)); }
                    }
                    break;
                case "SETUP_DEPARTMENT":
                    Department department, oldDepartment;
                    if (Department.TryParse(message, out department))
                    {
                        // oldDepartment stays null for a new department, which makes the event an
                        // addition.
                        IntellectDepartments.TryGetValue(department.Id, out oldDepartment);

                        // Users are recalculated only when core_reassign is present, obj_action is
                        // "update" and levels_changed is "1". This happens before the department
                        // is stored and before its own event, so in Single mode the user events
                        // come first.
                        if (message.ContainsParam("core_reassign"))
                        {
                            var action = message.GetParam("obj_action");
                            bool policyAffected = message.GetParam("levels_changed") == "1";

                            // ищем пользователей которым нужно переподхватить УД
                            if (action == "update" && policyAffected) { changeInheritedUsersByDepatment(department); }
                        }

                        IntellectDepartments[department.Id] = department;
                        onNeedDynamicEvent(oldDepartment, department);
                    }
                    break;
                case "SETUP_DELDEPARTMENT":
                    Department removedDepartment;
                    if (IntellectDepartments.TryRemove(message.GetParam("department"), out removedDepartment))
                    {
                        onNeedDynamicEvent(removedDepartment, null);
                    }
                    break;
                case "SETUP_CII":
                    processCIIDynamicMessage(message, false);
                    break;
                case "SETUP_DELCII":
                    processCIIDynamicMessage(message, true);
                    break;
                // Unknown actions return false without touching any store.
                default:
                    return false;
            }
            return true;
        }

        #endregion

        #region Public методы

        /// <summary>
        /// A lazy iterator: the store is read only when the result is enumerated. Ids missing from
        /// IntellectLevels are skipped without notice, a null user yields nothing, and a repeated
        /// level id yields that level again.
        /// </summary>
        internal IEnumerable<Level> GetLevels(User user, bool activeOnly = true)
        {
            if (user == null) yield break;
            var levels = activeOnly
                ? user.Levels.Where(l => l.Id != ALWAYS && l.Id != NEVER && l.IsActive)
                : user.Levels.Where(l => l.Id != ALWAYS && l.Id != NEVER);
            foreach (var li in levels)
            {
                Level level;
                if (IntellectLevels.TryGetValue(li.Id, out level))
                {
                    yield return level;
                }
            }
        }

        /// <summary>
        /// Flattens the access points of each resolved level with the same filtering as GetLevels;
        /// no duplicates are removed, so two levels that share a point yield it twice.
        /// </summary>
        internal IEnumerable<Level.AccessPoint> GetAccessPoints(User user, bool activeOnly = true)
        {
            if (user == null) yield break;
            var levels = activeOnly
                ? user.Levels.Where(l => l.Id != ALWAYS && l.Id != NEVER && l.IsActive)
                : user.Levels.Where(l => l.Id != ALWAYS && l.Id != NEVER);
            foreach (var li in levels)
            {
                Level level;
                if (IntellectLevels.TryGetValue(li.Id, out level))
                {
                    foreach (var ap in level.AccessPoints) { yield return ap; }
                }
            }
        }

        #endregion

        #region Общедоступные статические методы

        /// <summary>
        /// Replaces any previous instance, which drops its stored data, its event subscribers and
        /// its Init* settings; those setters must be called again afterwards.
        /// </summary>
        internal static void Init(Dictionary<int, string> extUserParamsForFullCfg = null,
            Dictionary<int, string> extDepParams = null, List<string> extUserParamsForDynamic = null)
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
            // This runs after the null check above, so it reads the non-null dictionary. Given
            // {1:"a", 2:"b"} and no dynamic list, the dynamic names are "a" and "b".
            _instance._extUserParamsForDynamic = extUserParamsForDynamic ?? _instance._extUserParamsForFullCfg.Values.ToList();
            _instance._extTimeZoneParams = new Dictionary<int, string>();
            _instance._extLevelParams = new Dictionary<int, string>();
            // Reader types must be supplied through InitReaderTypes after Init.
            _instance._readerTypes = null;
        }

        /// <summary>
        /// This and the other static setters dereference _instance, so they throw
        /// NullReferenceException if Init has not run.
        /// </summary>
        internal static void InitUsersBulkMode(BulkModes mode)
        {
            _instance._usersBulkMode = mode;
        }

        /// <summary>
        /// Calling this with no arguments gives an empty list, not null.
        /// </summary>
        internal static void InitReaderTypes(params string[] types)
        {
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
            _instance._cardTransformFunc = transformFunc ?? throw new ArgumentNullException("Delegate transformFunc cann`t be null");
        }
        internal static void InitUserPostParseFunc(UserPostParseFunc postParseFunc)
        {
            _instance._userPostParseFunc = postParseFunc ?? throw new ArgumentNullException("Delegate postParseFunc cann`t be null");
        }

        /// <summary>
        /// Returns null until Init has been called.
        /// </summary>
        internal static SprParser Get() { return _instance; }

        #endregion

        #region Приватные методы

        /// <summary>
        /// Private, so Init is the only place an instance is created.
        /// </summary>
        private SprParser()
        {
            _usersBulkMode = BulkModes.Single;
        }

        /// <summary>
        /// Captures the data info, clears the stores, parses each section, then removes the
        /// consumed parameters from fullMessage and forces a garbage collection. CustomIdentifiers
        /// is not touched here; ParseCustomIdentifiers handles it separately.
        /// </summary>
        internal void ParseSPRConfig(Msg fullMessage,
            string timeZonesParamName = "time_zones", string levelsParamName = "access_levels",
            string usersParamName = "accounts", string departmentsParamName = "departments",
            string holidaysParamName = "holidays")
        {
            if (fullMessage.ContainsParam(usersParamName)) { UserDataInfo = FixedParamsDataInfo.GetInfoFromMessage(fullMessage, usersParamName); }
            if (fullMessage.ContainsParam(departmentsParamName)) { DepartmentDataInfo = FixedParamsDataInfo.GetInfoFromMessage(fullMessage, departmentsParamName); }
            if (fullMessage.ContainsParam(timeZonesParamName)) { TimeZoneDataInfo = ExtendedParamsDataInfo.GetInfoFromMessage(fullMessage, timeZonesParamName); }
            if (fullMessage.ContainsParam(levelsParamName)) { AccessLevelDataInfo = ExtendedParamsDataInfo.GetInfoFromMessage(fullMessage, levelsParamName); }

            // Clearing raises no dynamic events, and a reader that runs between the clear and the
            // parses sees empty stores.
            IntellectDepartments.Clear();
            IntellectTimeZones.Clear();
            IntellectLevels.Clear();
            IntellectUsers.Clear();
            IntellectHolidays.Clear();
            // Every parser skips a null or empty string, so a section that is absent leaves its
            // store empty.
            parseTimeZones(fullMessage.GetParam(timeZonesParamName));
            parseLevels(fullMessage.GetParam(levelsParamName));
            parseDepartments(fullMessage.GetParam(departmentsParamName));
            parsePersons(fullMessage.GetParam(usersParamName));
            parseHolidays(fullMessage.GetParam(holidaysParamName));

            // After this call, callers can no longer read these sections from fullMessage.
            fullMessage.RemoveParam(timeZonesParamName);
            fullMessage.RemoveParam(levelsParamName);
            fullMessage.RemoveParam(departmentsParamName);
            fullMessage.RemoveParam(usersParamName);
            fullMessage.RemoveParam(holidaysParamName);
            GC.Collect();
        }

        /// <summary>
        /// Each named parameter is parsed in turn. Because entries are added with TryAdd, a key
        /// seen in an earlier parameter is not overwritten by a later one.
        /// </summary>
        internal void ParseCustomIdentifiers(Msg fullMessage, params string[] ciiDataParamNames)
        {
            CustomIdentifiers.Clear();
            ciiDataParamNames.ToList().ForEach(pn => parseCustomIdentifiers(fullMessage.GetParam(pn)));
        }

        /// <summary>
        /// The foreach body runs on the calling thread. Items from AsParallel may arrive out of
        /// string order, so when a number repeats, which copy TryAdd keeps is not fixed. Entries
        /// that fail to parse are skipped.
        /// </summary>
        private void parseTimeZones(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                var timeZones = str.Split(SeparatorConfig.SEPARATOR1).AsParallel();
                foreach (var tzStr in timeZones)
                {
                    Timezone tz;
                    if (Timezone.TryParse(tzStr, out tz))
                    {
                        IntellectTimeZones.TryAdd(tz.Number, tz);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as parseTimeZones. Levels are parsed with _readerTypes, so InitReaderTypes
        /// should be called before this runs.
        /// </summary>
        private void parseLevels(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                var Levels = str.Split(SeparatorConfig.SEPARATOR1).AsParallel();
                foreach (var levelStr in Levels)
                {
                    Level level;
                    if (Level.TryParse(levelStr, _readerTypes, out level))
                    {
                        IntellectLevels.TryAdd(level.Number, level);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as parseTimeZones, keyed by department id.
        /// </summary>
        private void parseDepartments(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                var departments = str.Split(SeparatorConfig.SEPARATOR1).AsParallel();
                foreach (var depStr in departments)
                {
                    Department dep;
                    if (Department.TryParse(depStr, out dep))
                    {
                        IntellectDepartments.TryAdd(dep.Id, dep);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the substrings between SEPARATOR1 occurrences sequentially, so for a repeated id
        /// TryAdd keeps the earliest one. Uses the User.TryParse overload without an
        /// extended-parameter list.
        /// </summary>
        private void parsePersons(string str)
        {
            if (string.IsNullOrEmpty(str)) return;

            int builderStart = 0;
            while (builderStart < str.Length)
            {
                // In a 5-character string with a separator at index 2, the first pass takes
                // characters 0 to 1 and moves start to 3. The second pass finds no separator,
                // takes 3 to 4, and the loop ends.
                int subStrEnd = str.IndexOf(SeparatorConfig.SEPARATOR1, builderStart);
                if (subStrEnd == -1)
                {
                    if (builderStart < str.Length)
                    {
                        subStrEnd = str.Length;
                    }
                    else
                    {
                        break;
                    }
                }
                string s = str.Substring(builderStart, subStrEnd - builderStart);
                // The next search starts one position past the separator. A trailing separator
                // sets start to the length and ends the loop, so no empty final item is produced,
                // while two adjacent separators hand an empty string to TryParse.
                builderStart = subStrEnd + 1;
                User user;
                if (User.TryParse(s, _cardTransformFunc, out user))
                {
                    if (_userPostParseFunc != null) { _userPostParseFunc(user); }
                    IntellectUsers.TryAdd(user.Id, user);
                }
            }
        }

        /// <summary>
        /// Reads day0, day1 and so on, stopping at the first missing index: day0, day1 and day3
        /// yield only the first two. A value that fails to parse is skipped, but the scan goes on.
        /// </summary>
        private List<DateTime> parseHolidays(Msg sprMessage)
        {
            var res = new List<DateTime>();
            int i = 0;
            DateTime dateTime;
            while (sprMessage.ContainsParam(string.Format("day{0}", i)))
            {
                if (DateTime.TryParseExact(sprMessage.GetParam(string.Format("day{0}", i)), _dtFormats, null,
                        DateTimeStyles.None, out dateTime))
                    res.Add(dateTime);
                i++;
            }
            return res;
        }

        /// <summary>
        /// Appends into IntellectHolidays on the calling thread. The list order may not follow the
        /// order in the string.
        /// </summary>
        private void parseHolidays(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                var holidaysStr = str.Split(SeparatorConfig.SEPARATOR1).AsParallel();
                foreach (var holidayStr in holidaysStr)
                {
                    DateTime dateTime;
                    if (DateTime.TryParseExact(holidayStr, _dtFormats, null,
                        DateTimeStyles.None, out dateTime))
                        IntellectHolidays.Add(dateTime);
                }
            }
        }

        /// <summary>
        /// The string must split into exactly two parts: a header with the type prefix and
        /// parameter names, and a body of instances separated by CII_INSTANCE_DELIM. Anything else
        /// is ignored.
        /// </summary>
        private void parseCustomIdentifiers(string str)
        {
            if (string.IsNullOrEmpty(str)) return;
            var data = str.Split(SeparatorConfig.CII_PARAM_NAMES_DELIM);
            if (data.Length != 2) return;

            string typePrefix;
            IReadOnlyList<string> paramList;
            if (!CustomIdentifier.TryParseTypeAndParamNames(data[0], out typePrefix, out paramList)) { return; }

            var onePackValues = data[1].Split(SeparatorConfig.CII_INSTANCE_DELIM);
            foreach (var onePackVal in onePackValues.AsParallel())
            {
                // Each instance is parsed with the header's parameter names; null results are
                // dropped, and TryAdd keeps one entry per TypeIDKey.
                var instance = CustomIdentifier.Parse(typePrefix, paramList, onePackVal);
                if (instance != null) { CustomIdentifiers.TryAdd(instance.TypeIDKey, instance); }
            }
        }

        /// <summary>Проверяет пользователей на необходимость пересмотра УД в связи с мзменениями какого-то департамента</summary>
        private void changeInheritedUsersByDepatment(Department actual)
        {
            // Collects (old, new) pairs for users in this department that have at least one
            // inherited level. If department 5 changes, a user in department 5 whose levels are
            // all explicit is left alone.
            var newUserValues = new List<Tuple<User, User>>();
            foreach (var u in IntellectUsers.Values.Where(u => u.DepId == actual.Id && u.Levels.Any(l => l.Inherited)))
            {
                newUserValues.Add(Tuple.Create(u, u.ChangeInheritedLevels(actual)));
            }

            if (newUserValues.Count > 0)
            {
                // успеваем до уведомлений о динамике
                newUserValues.ForEach(t => IntellectUsers[t.Item1.Id] = t.Item2);
                // In Ignore mode no case matches, so the store holds the new users but no event is
                // raised.
                switch (_usersBulkMode)
                {
                    case BulkModes.Single:
                        newUserValues.ForEach(t => onNeedDynamicEvent(t.Item1, t.Item2));
                        break;
                    case BulkModes.Pack:
                        OnUsersLevelsChanged?.Invoke(this, new BulkDynamicArgs<User>(newUserValues));
                        break;
                }
            }
        }

        #endregion
    }
}
