/*
 * Keeps in-memory caches of access levels, users, time zones, departments, custom identifiers and
 * holidays, filled by a full reload in ParseSPRConfig and ParseCustomIdentifiers and then kept
 * current by OnDynamic, which applies one incremental message at a time and raises typed events
 * carrying the old and new object. A single shared instance is built by Init, which must run
 * before Get or any other Init method, since those read or write _instance directly. The optional
 * Init methods set reader types, extra parameter name maps, a card transform and a user post-parse
 * hook that the parsers pass along or apply. Entity caches are concurrent dictionaries, while
 * holidays are a plain List that SETUP_HOLIDAY replaces as a whole.
 */
using ITV.Misc;
using SharpHandlers;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SharpUtils
{
    internal class SprParser
    {
        /// <summary>
        /// Special level ids; GetLevels and GetAccessPoints drop user level entries with either id
        /// instead of looking them up in IntellectLevels.
        /// </summary>
        internal const int NEVER = -2;
        internal const int ALWAYS = -1;

        /// <summary>
        /// Chooses how users changed by a department update are reported: Single raises
        /// OnUserDynamic per user, Pack raises one OnUsersLevelsChanged, and Ignore matches no
        /// case, so the cache is updated silently.
        /// </summary>
        internal enum BulkModes
        {
            Single,
            Pack,
            Ignore
        }
        /// <summary>
        /// Passed to every User.TryParse call, both on full reload and on SETUP_PERSON.
        /// </summary>
        internal delegate User.Card CardTransformFunc(User.Card source);
        /// <summary>
        /// Invoked on each successfully parsed user before it is stored, so the cache and events
        /// already see its result.
        /// </summary>
        internal delegate void UserPostParseFunc(User source);

        /// <summary>
        /// Replaced on each Init call, which discards every cache held by the previous instance.
        /// </summary>
        private static SprParser _instance;

        private IReadOnlyDictionary<int, string> _extUserParamsForFullCfg;
        /// <summary>
        /// Passed to User.TryParse only on SETUP_PERSON; when Init gets null it becomes a list copy
        /// of the full-config map's values.
        /// </summary>
        private IReadOnlyList<string> _extUserParamsForDynamic;
        private IReadOnlyDictionary<int, string> _extDepParams;
        private IReadOnlyDictionary<int, string> _extTimeZoneParams;
        private IReadOnlyDictionary<int, string> _extLevelParams;
        private CardTransformFunc _cardTransformFunc;
        private UserPostParseFunc _userPostParseFunc;
        private IReadOnlyList<string> _readerTypes;
        private BulkModes _usersBulkMode;
        /// <summary>
        /// These four are assigned only when the full message contains the matching parameter;
        /// otherwise they keep their previous value, or null before the first reload.
        /// </summary>
        internal FixedParamsDataInfo UserDataInfo { get; private set; }
        internal FixedParamsDataInfo DepartmentDataInfo { get; private set; }
        internal ExtendedParamsDataInfo TimeZoneDataInfo { get; private set; }
        internal ExtendedParamsDataInfo AccessLevelDataInfo { get; private set; }
        internal IEnumerable<KeyValuePair<int, string>> ExtUserParamsForFullCfg
        {
            get { return _extUserParamsForFullCfg; }
        }
        internal IEnumerable<string> ExtUserParamsForDynamic
        {
            get { return _extUserParamsForDynamic; }
        }
        internal IEnumerable<KeyValuePair<int, string>> ExtDepParams
        {
            get { return _extDepParams; }
        }
        internal IEnumerable<KeyValuePair<int, string>> ExtTimeZoneParams
        {
            get { return _extTimeZoneParams; }
        }
        internal IEnumerable<KeyValuePair<int, string>> ExtLevelParams
        {
            get { return _extLevelParams; }
        }
        /// <summary>
        /// Keys: levels and time zones by Number, users and departments by their string Id, custom
        /// identifiers by TypeIDKey.
        /// </summary>
        internal ConcurrentDictionary<int, Level> IntellectLevels { get; private set; }
        internal ConcurrentDictionary<string, User> IntellectUsers { get; private set; }
        internal ConcurrentDictionary<int, Timezone> IntellectTimeZones { get; private set; }
        internal ConcurrentDictionary<string, Department> IntellectDepartments { get; private set; }
        internal ConcurrentDictionary<string, CustomIdentifier> CustomIdentifiers { get; private set; }
        /// <summary>
        /// A plain List; SETUP_HOLIDAY swaps in a new list, so a reference taken earlier keeps
        /// showing the old dates.
        /// </summary>
        internal List<DateTime> IntellectHolidays { get; private set; }

        #region Dynamic
        /// <summary>
        /// Removal builds the lookup key from objtype and objid with this format, so type T and id
        /// 5 give "T|5"; an entry is found only if its TypeIDKey has exactly that text.
        /// </summary>
        internal static readonly string CII_TYPE_ID_FMT = "{0}|{1}";
        #endregion

        #region Dynamic
        /// <summary>
        /// All these events are raised synchronously on the thread that calls OnDynamic.
        /// </summary>
        internal event EventHandler<DynamicArgs<User>> OnUserDynamic;
        internal event EventHandler<DynamicArgs<Level>> OnLevelDynamic;
        internal event EventHandler<DynamicArgs<Timezone>> OnTimeZoneDynamic;
        internal event EventHandler<DynamicArgs<List<DateTime>>> OnHolidaysDynamic;
        internal event EventHandler<DynamicArgs<Department>> OnDepartmentDynamic;
        internal event EventHandler<DynamicArgs<CustomIdentifier>> OnIdentifierDynamic;
        internal event EventHandler<ChangeAreaIDArgs> OnUserAreaIDChanged;
        internal event EventHandler<BulkDynamicArgs<User>> OnUsersLevelsChanged;

        /// <summary>
        /// Chooses the event from the runtime type of whichever argument matches; is tests fail on
        /// null, so a new object (old null) or a removal dispatches by the other side, and if both
        /// are null nothing fires.
        /// </summary>
        private void onNeedDynamicEvent<T>(T objOld, T objNew, bool isRemoving = false)
        {
            if (objOld is User || objNew is User)
            {
                // новый пользователь или удалятся
                if (OnUserDynamic != null)
                {
                    // The double cast through object is needed because a generic T cannot be cast
                    // straight to User.
                    OnUserDynamic(this, new DynamicArgs<User>((User)(object)objOld, (User)(object)objNew));
                }
            }
            else if (objOld is Timezone || objNew is Timezone)
            {
                // новая временная зона или удалится
                if (OnTimeZoneDynamic != null)
                {
                    OnTimeZoneDynamic(this, new DynamicArgs<Timezone>((Timezone)(object)objOld, (Timezone)(object)objNew));
                }
            }
            else if (objOld is Level || objNew is Level)
            {
                // новый уровень доступа или удалится
                if (OnLevelDynamic != null)
                {
                    OnLevelDynamic(this, new DynamicArgs<Level>((Level)(object)objOld, (Level)(object)objNew));
                }
            }
            else if (objOld is List<DateTime> || objNew is List<DateTime>)
            {
                // изменился список праздников
                if (OnHolidaysDynamic != null)
                {
                    OnHolidaysDynamic(this, new DynamicArgs<List<DateTime>>((List<DateTime>)(object)objOld, (List<DateTime>)(object)objNew));
                }
            }
            else if (objOld is Department || objNew is Department)
            {
                // новый отдел или удалится
                if (OnDepartmentDynamic != null)
                {
                    OnDepartmentDynamic(this, new DynamicArgs<Department>((Department)(object)objOld, (Department)(object)objNew));
                }
            }
            else if (objOld is CustomIdentifier || objNew is CustomIdentifier)
            {
                // новый CustomIdentifier или удалится
                if (OnIdentifierDynamic != null)
                {
                    OnIdentifierDynamic(this, new DynamicArgs<CustomIdentifier>((CustomIdentifier)(object)objOld, (CustomIdentifier)(object)objNew));
                }
            }
        }
        #endregion

        /// <summary>
        /// Only Init creates an instance; bulk mode starts as Single until InitUsersBulkMode
        /// changes it.
        /// </summary>
        private SprParser()
        {
            _usersBulkMode = BulkModes.Single;
        }

        #region Init & Get instance
        /// <summary>
        /// Builds a fresh instance with empty caches; null maps become empty, reader types are
        /// reset to null, and the ToList call snapshots the full-config values, so later changes to
        /// that dictionary do not reach the dynamic list.
        /// </summary>
        internal static void Init
            (
                Dictionary<int, string> extUserParamsForFullCfg = null,
                Dictionary<int, string> extDepParams = null,
                List<string> extUserParamsForDynamic = null
            )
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
            _instance._extUserParamsForDynamic = extUserParamsForDynamic ?? _instance._extUserParamsForFullCfg.Values.ToList();
            _instance._extTimeZoneParams = new Dictionary<int, string>();
            _instance._extLevelParams = new Dictionary<int, string>();
            _instance._readerTypes = null;
        }

        /// <summary>
        /// Like every Init method below, this writes to _instance and throws NullReferenceException
        /// if Init has not run.
        /// </summary>
        internal static void InitUsersBulkMode(BulkModes mode)
        {
            _instance._usersBulkMode = mode;
        }

        internal static void InitReaderTypes(params string[] types)
        {
            // Calling with no arguments gives an empty list rather than null; an explicit null
            // array makes ToList throw.
            _instance._readerTypes = types.ToList();
        }

        internal static void InitTimeZoneExParams(Dictionary<int, string> extTimeZoneParams)
        {
            // Passing null resets to an empty map instead of keeping the previous one.
            _instance._extTimeZoneParams = extTimeZoneParams ?? new Dictionary<int, string>();
        }

        internal static void InitAccessLevelExParams(Dictionary<int, string> extLevelParams)
        {
            _instance._extLevelParams = extLevelParams ?? new Dictionary<int, string>();
        }

        internal static void InitCardTransform(CardTransformFunc transformFunc)
        {
            // Null is rejected; once set, the delegate can only be dropped by calling Init again.
            _instance._cardTransformFunc = transformFunc ?? throw new ArgumentNullException("Delegate transformFunc cann`t be null");
        }

        internal static void InitUserPostParseFunc(UserPostParseFunc postParseFunc)
        {
            _instance._userPostParseFunc = postParseFunc ?? throw new ArgumentNullException("Delegate postParseFunc cann`t be null");
        }

        internal static SprParser Get()
        {
            return _instance;
        }
        #endregion

        #region Dynamic messages
        /// <summary>
        /// Returns true for every recognized action, even if parsing failed and nothing changed;
        /// false only for unknown actions, leaving those to the caller.
        /// </summary>
        internal bool OnDynamic(Msg message, IMessageSender coreSender)
        {
            switch (message.Action)
            {
                case "SETUP_LEVEL":

                    Level level;
                    if (Level.TryParse(message, _readerTypes, out level))
                    {
                        Level levelOld;
                        // The old entry is read before the overwrite so the event gets both
                        // versions; for a new number levelOld stays at its default.
                        IntellectLevels.TryGetValue(level.Number, out levelOld);
                        IntellectLevels[level.Number] = level;

                        onNeedDynamicEvent(levelOld, level);
                    }
                    break;

                case "SETUP_DELLEVEL":

                    Level levelDel;
                    if (IntellectLevels.TryRemove(message.GetParamAsInt32("level"), out levelDel))
                    {
                        onNeedDynamicEvent(levelDel, default(Level), true);
                    }
                    break;

                case "SETUP_PERSON":

                    User user;
                    // The post-parse hook runs before the user is stored, so the cached object and
                    // the one in the event are the same processed instance.
                    if (User.TryParse(ref message, _cardTransformFunc, _extUserParamsForDynamic, out user))
                    {
                        User userOld;
                        IntellectUsers.TryGetValue(user.Id, out userOld);

                        _userPostParseFunc?.Invoke(user);
                        IntellectUsers[user.Id] = user;

                        onNeedDynamicEvent(userOld, user);
                    }
                    break;

                case "SETUP_DELPERSON":

                    // With core_reassign present, the user is removed only when its value is 0;
                    // any other value leaves the cache unchanged.
                    if (message.ContainsParam("core_reassign"))
                    {
                        User userDel;
                        if (message.GetParamAsInt32("core_reassign") == 0
                            && IntellectUsers.TryRemove(message.GetParam("person_id"), out userDel))
                        {
                            onNeedDynamicEvent(userDel, default(User), true);
                        }
                    }
                    else
                    {
                        // Without core_reassign nothing is removed here; a query goes back to the
                        // message source and the cache entry stays until a USER_REMOVED message
                        // arrives. For person_id 12 the parameter text is "person_id<12>".
                        Msg m = new Msg
                        (
                            message.SourceType,
                            message.SourceId,
                            "IS_USER_REMOVED",
                            string.Format
                            (
                                "{0}<{1}>",
                                "person_id",
                                message.GetParamAsInt32("person_id")
                            )
                        );
                        coreSender.SendMsg(ref m);
                    }
                    break;

                case "USER_REMOVED":

                    User userDel1;
                    if (IntellectUsers.TryRemove(message.GetParam("person_id"), out userDel1))
                    {
                        onNeedDynamicEvent(userDel1, default(User), true);
                    }
                    break;

                case "SETUP_TIMEZONE":

                    Timezone zone;
                    if (Timezone.TryParse(message, out zone))
                    {
                        Timezone zoneOld;
                        IntellectTimeZones.TryGetValue(zone.Number, out zoneOld);
                        IntellectTimeZones[zone.Number] = zone;

                        onNeedDynamicEvent(zoneOld, zone);
                    }
                    break;

                case "SETUP_DELTIMEZONE":

                    Timezone zoneDel;
                    if (IntellectTimeZones.TryRemove(message.GetParamAsInt32("time_zone"), out zoneDel))
                    {
                        onNeedDynamicEvent(zoneDel, default(Timezone), true);
                    }
                    break;

                case "SETUP_HOLIDAY":

                    // The whole list is rebuilt from day0, day1, and so on, and the event fires
                    // whenever handlers exist, even if the dates are unchanged.
                    var holidaysOld = IntellectHolidays;
                    IntellectHolidays = parseHolidays(message);

                    onNeedDynamicEvent(holidaysOld, IntellectHolidays);
                    break;

                case "PERSON_CHANGE_AREA":

                    User uch;
                    if (IntellectUsers.TryGetValue(message.GetParam("person_id"), out uch))
                    {
                        // The cached user is changed in place, not replaced, so OnUserDynamic is
                        // not raised; only the area event reports the previous area id. An unknown
                        // person is ignored.
                        string oldAid = uch.AreaID;
                        uch.AreaID = message.GetParam("area_id");

                        if (OnUserAreaIDChanged != null)
                        {
                            OnUserAreaIDChanged(this, new ChangeAreaIDArgs(uch, oldAid));
                        }
                    }
                    break;

                case "SETUP_DEPARTMENT":

                    Department dep;
                    if (Department.TryParse(message, out dep))
                    {
                        Department depOld;
                        IntellectDepartments.TryGetValue(dep.Id, out depOld);

                        // The inherited user levels are refreshed, and their events raised, before
                        // the new department is stored and before OnDepartmentDynamic fires.
                        if (message.ContainsParam("core_reassign"))
                        {
                            string objAction = message.GetParam("obj_action");
                            if (objAction == "update" && message.GetParam("levels_changed") == "1")
                            {
                                changeInheritedUsersByDepatment(dep);
                            }
                        }

                        IntellectDepartments[dep.Id] = dep;

                        onNeedDynamicEvent(depOld, dep);
                    }
                    break;

                case "SETUP_DELDEPARTMENT":

                    Department depDel;
                    // Department keys are strings, so the department parameter is used as text
                    // without conversion.
                    if (IntellectDepartments.TryRemove(message.GetParam("department"), out depDel))
                    {
                        onNeedDynamicEvent(depDel, default(Department), true);
                    }
                    break;

                case "SETUP_CII":

                    processCIIDynamicMessage(message, false);

                    break;

                case "SETUP_DELCII":

                    processCIIDynamicMessage(message, true);

                    break;

                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Ignores the message unless objtype and objid are both non-blank; removal uses the
        /// formatted key, while adding needs the prefix parameter to parse and to name the same
        /// type as objtype.
        /// </summary>
        private void processCIIDynamicMessage(Msg message, bool remove)
        {
            string infoType = message.GetParam("objtype");
            string infoId = message.GetParam("objid");
            if (string.IsNullOrWhiteSpace(infoType) || string.IsNullOrWhiteSpace(infoId))
            {
                return;
            }

            if (remove)
            {
                CustomIdentifier identifierDel;
                if (CustomIdentifiers.TryRemove(string.Format(CII_TYPE_ID_FMT, infoType, infoId), out identifierDel))
                {
                    onNeedDynamicEvent(identifierDel, (CustomIdentifier)null, true);
                }
                return;
            }

            string curInfoType;
            IReadOnlyList<string> pns;
            if (!CustomIdentifier.TryParseTypeAndParamNames(message.GetParam("prefix"), out curInfoType, out pns)
                || curInfoType != infoType)
            {
                return;
            }

            // A null result from Parse leaves the cache unchanged and raises no event.
            var identifier = CustomIdentifier.Parse(message, pns);
            if (identifier != null)
            {
                CustomIdentifier identifierOld;
                CustomIdentifiers.TryGetValue(identifier.TypeIDKey, out identifierOld);

                CustomIdentifiers[identifier.TypeIDKey] = identifier;

                onNeedDynamicEvent(identifierOld, identifier);
            }
        }
        #endregion

        #region Full cfg
        /// <summary>
        /// Full reload: clears and refills every cache except custom identifiers, which
        /// ParseCustomIdentifiers handles, and raises no dynamic events.
        /// </summary>
        internal void ParseSPRConfig
        (
            Msg fullMessage,
            string timeZonesParamName = "time_zones",
            string levelsParamName = "access_levels",
            string usersParamName = "accounts",
            string departmentsParamName = "departments",
            string holidaysParamName = "holidays"
        )
        {
            if (fullMessage.ContainsParam(usersParamName))
            {
                UserDataInfo = FixedParamsDataInfo.GetInfoFromMessage(fullMessage, usersParamName);
            }
            if (fullMessage.ContainsParam(departmentsParamName))
            {
                DepartmentDataInfo = FixedParamsDataInfo.GetInfoFromMessage(fullMessage, departmentsParamName);
            }
            if (fullMessage.ContainsParam(timeZonesParamName))
            {
                TimeZoneDataInfo = ExtendedParamsDataInfo.GetInfoFromMessage(fullMessage, timeZonesParamName);
            }
            if (fullMessage.ContainsParam(levelsParamName))
            {
                AccessLevelDataInfo = ExtendedParamsDataInfo.GetInfoFromMessage(fullMessage, levelsParamName);
            }

            // IntellectHolidays.Clear empties the current list object in place, so a list received
            // earlier in a holiday event as the new value is emptied as well.
            IntellectDepartments.Clear();
            IntellectTimeZones.Clear();
            IntellectLevels.Clear();
            IntellectUsers.Clear();
            IntellectHolidays.Clear();

            // Order is time zones, levels, departments, users, then holidays; a missing or empty
            // parameter simply leaves that cache empty.
            string str = fullMessage.GetParam(timeZonesParamName);
            parseTimeZones(str);

            str = fullMessage.GetParam(levelsParamName);
            parseLevels(str);

            str = fullMessage.GetParam(departmentsParamName);
            parseDepartments(str);

            str = fullMessage.GetParam(usersParamName);
            parsePersons(str);

            str = fullMessage.GetParam(holidaysParamName);
            parseHolidays(str);

            // The large parameters are removed from the caller's message, so running this twice on
            // the same Msg would find nothing and leave every cache empty.
            fullMessage.RemoveParam(timeZonesParamName);
            fullMessage.RemoveParam(levelsParamName);
            fullMessage.RemoveParam(departmentsParamName);
            fullMessage.RemoveParam(usersParamName);
            fullMessage.RemoveParam(holidaysParamName);

            // Forces a full collection once the big configuration strings are no longer
            // referenced.
            GC.Collect();
        }

        /// <summary>
        /// Clears first, then parses each named parameter in turn; identifiers of different types
        /// build up together, and on a duplicate key TryAdd keeps the one added first.
        /// </summary>
        internal void ParseCustomIdentifiers(Msg fullMessage, params string[] ciiDataParamNames)
        {
            CustomIdentifiers.Clear();
            ciiDataParamNames.ToList().ForEach(pn => parseCustomIdentifiers(fullMessage.GetParam(pn)));
        }

        private void parseTimeZones(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                // AsParallel without AsOrdered guarantees no order, and the loop body runs on the
                // enumerating thread; when two entries share a number, which one TryAdd keeps is
                // not fixed.
                var parts = str.Split(SeparatorConfig.SEPARATOR1).AsParallel();
                foreach (var part in parts)
                {
                    Timezone zone;
                    if (Timezone.TryParse(part, out zone))
                    {
                        IntellectTimeZones.TryAdd(zone.Number, zone);
                    }
                }
            }
        }

        private void parseLevels(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                var parts = str.Split(SeparatorConfig.SEPARATOR1).AsParallel();
                foreach (var part in parts)
                {
                    Level level;
                    if (Level.TryParse(part, _readerTypes, out level))
                    {
                        IntellectLevels.TryAdd(level.Number, level);
                    }
                }
            }
        }

        private void parseDepartments(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                var parts = str.Split(SeparatorConfig.SEPARATOR1).AsParallel();
                foreach (var part in parts)
                {
                    Department dep;
                    if (Department.TryParse(part, out dep))
                    {
                        IntellectDepartments.TryAdd(dep.Id, dep);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the string with IndexOf and takes one substring at a time instead of splitting it
        /// all. With a one-character separator, "a&lt;sep&gt;b" gives where 0, delimpos 1, record
        /// "a", where 2; then no separator is found, so delimpos is 3, record "b", where 4 and the
        /// loop ends. Two adjacent separators pass an empty record to TryParse.
        /// </summary>
        private void parsePersons(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return;
            }

            int where = 0;

            while (where < str.Length)
            {
                int delimpos = str.IndexOf(SeparatorConfig.SEPARATOR1, where);
                if (delimpos == -1)
                {
                    if (where < str.Length)
                    {
                        delimpos = str.Length;
                    }
                    else break;
                }

                string us = str.Substring(where, delimpos - where);
                where = delimpos + 1;
                User user;
                // The full-config path uses the TryParse overload without extended parameter
                // names, unlike SETUP_PERSON.
                if (User.TryParse(us, _cardTransformFunc, out user))
                {
                    _userPostParseFunc?.Invoke(user);
                    IntellectUsers.TryAdd(user.Id, user);
                }
            }
        }

        /// <summary>
        /// Exact formats tried in order: day first, dash or dot separated, two- or four-digit year,
        /// one with a time. The null provider means the current culture is used.
        /// </summary>
        private readonly string[] _dtFormats = new[] { "dd-MM-yyyy", "dd-MM-yy", "dd-MM-yyyy HH:mm:ss", "dd.MM.yyyy", "dd.MM.yy" };

        /// <summary>
        /// Reads day0, day1, and so on until the first missing index, so day0, day1, day3 yields at
        /// most two dates; an unparseable value is skipped without ending the scan.
        /// </summary>
        private List<DateTime> parseHolidays(Msg sprMessage)
        {
            List<DateTime> holidays = new List<DateTime>();

            DateTime dt;
            for (int i = 0; sprMessage.ContainsParam(string.Format("day{0}", i)); i++)
            {
                if (DateTime.TryParseExact(sprMessage.GetParam(string.Format("day{0}", i)), _dtFormats, null, DateTimeStyles.None, out dt))
                {
                    holidays.Add(dt);
                }
            }

            return holidays;
        }

        /// <summary>
        /// Appends to the current IntellectHolidays list, so that list must already have been
        /// cleared for a full reload; unparseable entries are dropped.
        /// </summary>
        private void parseHolidays(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                var parts = str.Split(SeparatorConfig.SEPARATOR1).AsParallel();
                DateTime dt;
                foreach (var part in parts)
                {
                    if (DateTime.TryParseExact(part, _dtFormats, null, DateTimeStyles.None, out dt))
                    {
                        IntellectHolidays.Add(dt);
                    }
                }
            }
        }

        private void parseCustomIdentifiers(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return;
            }

            // Expects exactly a header with the type and parameter names, then the instances; any
            // other shape ignores the whole parameter.
            string[] cdps = str.Split(SeparatorConfig.CII_PARAM_NAMES_DELIM);
            if (cdps.Length != 2)
            {
                return;
            }

            string curInfoType;
            IReadOnlyList<string> pns;
            if (!CustomIdentifier.TryParseTypeAndParamNames(cdps[0], out curInfoType, out pns))
            {
                return;
            }

            var parts = cdps[1].Split(SeparatorConfig.CII_INSTANCE_DELIM).AsParallel();
            foreach (var part in parts)
            {
                var identifier = CustomIdentifier.Parse(curInfoType, pns, part);
                if (identifier != null)
                {
                    CustomIdentifiers.TryAdd(identifier.TypeIDKey, identifier);
                }
            }
        }
        #endregion

        #region Additional caches
        /// <summary>
        /// A lazy iterator that reads the cache only when enumerated; a null user yields nothing,
        /// level ids missing from the cache are skipped, and a level listed twice for the user is
        /// yielded twice.
        /// </summary>
        internal IEnumerable<Level> GetLevels(User user, bool activeOnly = true)
        {
            // проход по уровням пользователя
            if (user != null)
            {
                foreach(User.LevelInfo li in activeOnly
                    ? user.Levels.Where(l => l.Id != SprParser.ALWAYS && l.Id != SprParser.NEVER && l.IsActive)
                    : user.Levels.Where(l => l.Id != SprParser.ALWAYS && l.Id != SprParser.NEVER))
                {
                    Level level;
                    if (IntellectLevels.TryGetValue(li.Id, out level))
                    {
                        yield return level;
                    }
                }
            }
        }

        /// <summary>
        /// Same filter as GetLevels, flattened to access points; a point shared by two of the
        /// user's levels is yielded once per level.
        /// </summary>
        internal IEnumerable<Level.AccessPoint> GetAccessPoints(User user, bool activeOnly = true)
        {
            // проход по уровням пользователя
            if (user != null)
            {
                foreach (User.LevelInfo li in activeOnly
                    ? user.Levels.Where(l => l.Id != SprParser.ALWAYS && l.Id != SprParser.NEVER && l.IsActive)
                    : user.Levels.Where(l => l.Id != SprParser.ALWAYS && l.Id != SprParser.NEVER))
                {
                    Level level;
                    if (IntellectLevels.TryGetValue(li.Id, out level))
                    {
                        foreach (Level.AccessPoint ap in level.AccessPoints)
                        {
                            yield return ap;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ChangeInheritedLevels returns a replacement user, so old and new are paired to be stored
        /// and reported; only users of this department with at least one inherited level are
        /// touched.
        /// </summary>
        private void changeInheritedUsersByDepatment(Department actual)
        {
            List<Tuple<User, User>> changed = new List<Tuple<User, User>>();
            foreach (var user in IntellectUsers.Values.Where(u => u.DepId == actual.Id && u.Levels.Any(l => l.Inherited)))
            {
                changed.Add(Tuple.Create(user, user.ChangeInheritedLevels(actual)));
            }

            if (changed.Count <= 0)
            {
                return;
            }

            // All replacements are stored before any event fires, so a handler sees the cache
            // already updated for every affected user.
            changed.ForEach(t => IntellectUsers[t.Item1.Id] = t.Item2);

            switch (_usersBulkMode)
            {
                case BulkModes.Single:
                    changed.ForEach(t => onNeedDynamicEvent(t.Item1, t.Item2));
                    break;

                case BulkModes.Pack:
                    OnUsersLevelsChanged?.Invoke(this, new BulkDynamicArgs<User>(changed));
                    break;
            }
        }
        #endregion
    }
}
