/*
 * Keeps one shared parser object in memory that caches time zones, access levels, departments,
 * users, holidays and custom identifiers. Init creates that object and the other static Init
 * methods configure it. ParseSPRConfig and ParseCustomIdentifiers fill the caches from one large
 * configuration message. After that, OnDynamic applies single-object change messages chosen by
 * their Action text: it replaces or removes the cache entry and raises a typed event with the
 * previous and current object. Init must run first, because Get returns the stored instance and
 * every other static Init method writes through it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Valnotra.ValnotraRun.Objects;
using Valnotra.ValnotraRun.Objects.ProtocolDataTypes;

namespace SharpUtils
{
    internal class SprParser
    {
        /// <summary>
        /// Null until Init runs; each Init call replaces it with a fresh object whose caches are
        /// all empty.
        /// </summary>
        private static SprParser _instance = null;
        private IReadOnlyDictionary<int, string> _extUserParamsForFullCfg = null;
        /// <summary>
        /// Parameter names passed to User.TryParse for dynamic SETUP_PERSON messages; Init defaults
        /// them to the values of the full-config dictionary.
        /// </summary>
        private IReadOnlyList<string> _extUserParamsForDynamic = null;
        private IReadOnlyDictionary<int, string> _extDepParams = null;
        private IReadOnlyDictionary<int, string> _extTimeZoneParams = null;
        private IReadOnlyDictionary<int, string> _extLevelParams = null;
        private CardTransformFunc _cardTransformFunc = null;
        private UserPostParseFunc _userPostParseFunc = null;

        /// <summary>
        /// Stays null until InitReaderTypes is called; both Level.TryParse overloads receive it as
        /// it stands.
        /// </summary>
        private IReadOnlyList<string> _readerTypes = null;
        /// <summary>
        /// Chooses how changeInheritedUsersByDepatment reports replaced users; Single sends one
        /// event per user.
        /// </summary>
        private BulkModes _usersBulkMode = BulkModes.Single;

        #region public properties

        /// <summary>
        /// Set only when ParseSPRConfig finds the matching parameter; otherwise the value from an
        /// earlier parse remains.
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

        #endregion

        #region events

        internal event EventHandler<DynamicArgs<User>> OnUserDynamic;
        internal event EventHandler<DynamicArgs<Level>> OnLevelDynamic;
        internal event EventHandler<DynamicArgs<Timezone>> OnTimeZoneDynamic;
        internal event EventHandler<DynamicArgs<List<DateTime>>> OnHolidaysDynamic;
        internal event EventHandler<DynamicArgs<Department>> OnDepartmentDynamic;
        internal event EventHandler<DynamicArgs<CustomIdentifier>> OnIdentifierDynamic;
        internal event EventHandler<ChangeAreaIDArgs> OnUserAreaIDChanged;

        /// <summary>
        /// Raised once with every old/new user pair, and only in Pack bulk mode.
        /// </summary>
        internal event EventHandler<BulkDynamicArgs<User>> OnUsersLevelsChanged;

        #endregion

        #region Instance containers

        /// <summary>
        /// Keyed by level Number; GetLevels and GetAccessPoints read it to resolve a user's level
        /// ids.
        /// </summary>
        internal ConcurrentDictionary<int, Level> IntellectLevels { get; private set; }
        internal ConcurrentDictionary<string, User> IntellectUsers { get; private set; }
        internal ConcurrentDictionary<int, Timezone> IntellectTimeZones { get; private set; }
        internal ConcurrentDictionary<string, Department> IntellectDepartments { get; private set; }
        internal ConcurrentDictionary<string, CustomIdentifier> CustomIdentifiers { get; private set; }
        /// <summary>
        /// SETUP_HOLIDAY assigns a new list here rather than editing this one, so a list passed to
        /// an earlier handler is not changed by that message.
        /// </summary>
        internal List<DateTime> IntellectHolidays { get; private set; }

        #endregion

        #region Instance Dynamic Events

        /// <summary>
        /// Chooses the event from the runtime type of whichever argument is non-null, so a removal
        /// (new null) or an addition (old null) still finds its event. If the matching event has no
        /// subscriber, the later type checks fail and nothing is raised. Example: deleting level 5
        /// passes (oldLevel, null) and raises OnLevelDynamic with those two values.
        /// </summary>
        private void onNeedDynamicEvent<T>(T objOld, T objNew, bool isRemoving = false)
        {
            // Nothing to report, and without a non-null object the type could not be determined.
            if (objOld == null && objNew == null)
            {
                return;
            }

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

        #endregion

        #region CII dynamics

        /// <summary>
        /// Builds the CustomIdentifiers key from type and id; for example, type "A" and id "7" give
        /// "A|7".
        /// </summary>
        internal static readonly string CII_TYPE_ID_FMT = "{0}|{1}";

        /// <summary>
        /// With remove set, deletes the entry whose key is built from the objtype and objid
        /// parameters. Otherwise it parses a full identifier and stores it under its own TypeIDKey.
        /// Either path raises OnIdentifierDynamic only when something was removed or parsed.
        /// </summary>
        private void processCIIDynamicMessage(ITV.Misc.Msg message, bool remove)
        {
            var objTypePn = message.GetParam("objtype");
            var objIdPn = message.GetParam("objid");

            // Both parts of the key are required; a message that lacks either one is dropped
            // without changes.
            if (string.IsNullOrWhiteSpace(objTypePn) || string.IsNullOrWhiteSpace(objIdPn))
            {
                return;
            }

            if (remove == true)
            {
                CustomIdentifier cii;
                if (CustomIdentifiers.TryRemove(string.Format(CII_TYPE_ID_FMT, objTypePn, objIdPn), out cii))
                {
                    onNeedDynamicEvent<CustomIdentifier>(cii, null, false);
                }
            }
            else
            {
                string objType;
                IReadOnlyList<string> paramNames;

                // The prefix parameter supplies the type and parameter names. If its type differs
                // from objtype, the message is ignored so that no entry is stored under an
                // unrelated type.
                if (!CustomIdentifier.TryParseTypeAndParamNames(message.GetParam("prefix"), out objType, out paramNames)
                    || objType != objTypePn)
                {
                    return;
                }

                var cii = CustomIdentifier.Parse(message, paramNames);
                if (cii != null)
                {
                    CustomIdentifier cii_old;
                    // Reads the prior entry before overwriting it so that the event can carry the
                    // old value; cii_old stays null for a new key.
                    CustomIdentifiers.TryGetValue(cii.TypeIDKey, out cii_old);
                    CustomIdentifiers[cii.TypeIDKey] = cii;
                    onNeedDynamicEvent<CustomIdentifier>(cii_old, cii, false);
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns true for every Action it recognises, even when parsing fails or nothing changes.
        /// It returns false only for unknown actions, which the caller must handle. Every update
        /// branch reads the old entry before writing the new one, so events receive (old, new),
        /// with old null on first insert.
        /// </summary>
        internal bool OnDynamic(ITV.Misc.Msg message, SharpHandlers.IMessageSender coreSender)
        {
            switch (message.Action)
            {
                #region SETUP_LEVEL

                case "SETUP_LEVEL":
                    {
                        Level levelNew;
                        if (Level.TryParse(message, _readerTypes, out levelNew))
                        {
                            Level levelOld;

                            // Levels are keyed by Number; the value fetched here is the one being
                            // replaced, or null.
                            IntellectLevels.TryGetValue(levelNew.Number, out levelOld);
                            IntellectLevels[levelNew.Number] = levelNew;
                            onNeedDynamicEvent<Level>(levelOld, levelNew);
                        }

                        return true;
                    }

                #endregion

                #region SETUP_DELLEVEL

                case "SETUP_DELLEVEL":
                    {
                        Level levelOld;
                        // An absent level number leaves the cache unchanged and raises no event.
                        if (IntellectLevels.TryRemove(message.GetParamAsInt32("level"), out levelOld))
                        {
                            onNeedDynamicEvent<Level>(levelOld, null);
                        }

                        return true;
                    }

                #endregion

                #region SETUP_PERSON

                case "SETUP_PERSON":
                    {
                        User userNew;
                        // message is passed by ref to User.TryParse and uses the dynamic parameter
                        // list rather than the full-config list.
                        if (User.TryParse(ref message, _cardTransformFunc, _extUserParamsForDynamic, out userNew))
                        {
                            User userOld;

                            IntellectUsers.TryGetValue(userNew.Id, out userOld);

                            // The post-parse hook runs before the user is stored, so both the
                            // cache and the event subscribers see the processed user.
                            if (_userPostParseFunc != null)
                            {
                                _userPostParseFunc(userNew);
                            }

                            IntellectUsers[userNew.Id] = userNew;
                            onNeedDynamicEvent<User>(userOld, userNew);
                        }

                        return true;
                    }

                #endregion

                #region SETUP_DELPERSON

                case "SETUP_DELPERSON":
                    {
                        // With core_reassign present, the user is removed only when its value is
                        // 0; any other value leaves the cache untouched.
                        if (message.ContainsParam("core_reassign"))
                        {
                            if (message.GetParamAsInt32("core_reassign") == 0)
                            {
                                User userOld;
                                if (IntellectUsers.TryRemove(message.GetParam("person_id"), out userOld))
                                {
                                    onNeedDynamicEvent<User>(userOld, null);
                                }
                            }
                        }
                        else
                        {
                            // Without core_reassign, this method does not touch the cache. It
                            // sends IS_USER_REMOVED back to the message's source with the id as an
                            // integer, for example "person_id<42>"; the USER_REMOVED branch below
                            // is where such a removal is applied.
                            var msg = new ITV.Misc.Msg(message.SourceType, message.SourceId,
                                "IS_USER_REMOVED", string.Format("{0}<{1}>", "person_id", message.GetParamAsInt32("person_id")));
                            coreSender.SendMsg(ref msg);
                        }

                        return true;
                    }

                #endregion

                #region USER_REMOVED

                case "USER_REMOVED":
                    {
                        User userOld;
                        // Keyed by the person_id text, the same key that SETUP_PERSON stores
                        // under.
                        if (IntellectUsers.TryRemove(message.GetParam("person_id"), out userOld))
                        {
                            onNeedDynamicEvent<User>(userOld, null);
                        }

                        return true;
                    }

                #endregion

                #region SETUP_TIMEZONE

                case "SETUP_TIMEZONE":
                    {
                        Timezone timeZoneNew;
                        if (Timezone.TryParse(message, out timeZoneNew))
                        {
                            Timezone timeZoneOld;

                            IntellectTimeZones.TryGetValue(timeZoneNew.Number, out timeZoneOld);
                            IntellectTimeZones[timeZoneNew.Number] = timeZoneNew;
                            onNeedDynamicEvent<Timezone>(timeZoneOld, timeZoneNew);
                        }

                        return true;
                    }

                #endregion

                #region SETUP_DELTIMEZONE

                case "SETUP_DELTIMEZONE":
                    {
                        Timezone timeZoneOld;
                        if (IntellectTimeZones.TryRemove(message.GetParamAsInt32("time_zone"), out timeZoneOld))
                        {
                            onNeedDynamicEvent<Timezone>(timeZoneOld, null);
                        }

                        return true;
                    }

                #endregion

                #region SETUP_HOLIDAY

                case "SETUP_HOLIDAY":
                    {
                        // Keeps the previous list so the event can carry it; the new list is built
                        // from the day0, day1 … parameters.
                        var old = IntellectHolidays;
                        IntellectHolidays = parseHolidays(message);
                        onNeedDynamicEvent<List<DateTime>>(old, IntellectHolidays);

                        return true;
                    }

                #endregion

                #region change user area

                case "PERSON_CHANGE_AREA":
                    {
                        User userOld;
                        // Changes the cached user in place instead of replacing it. The change
                        // event carries that same user object and its previous AreaID. An unknown
                        // person_id is ignored.
                        if (IntellectUsers.TryGetValue(message.GetParam("person_id"), out userOld))
                        {
                            var areaIdOld = userOld.AreaID;
                            userOld.AreaID = message.GetParam("area_id");
                            if (OnUserAreaIDChanged != null)
                            {
                                OnUserAreaIDChanged(this, new ChangeAreaIDArgs(userOld, areaIdOld));
                            }
                        }

                        return true;
                    }

                #endregion

                #region SETUP_DEPARTMENT

                case "SETUP_DEPARTMENT":
                    {
                        Department depNew;
                        // A department that fails to parse is ignored, but the action still counts
                        // as handled.
                        if (!Department.TryParse(message, out depNew))
                        {
                            return true;
                        }
                        Department depOld;
                        IntellectDepartments.TryGetValue(depNew.Id, out depOld);

                        // Inherited user levels are rebuilt only when core_reassign is present,
                        // obj_action is "update" and levels_changed is "1". These user updates and
                        // their events happen before the department itself is stored and
                        // announced.
                        if (message.ContainsParam("core_reassign"))
                        {
                            var objAction = message.GetParam("obj_action");
                            var lvlsChanged = message.GetParam("levels_changed") == "1";
                            if (objAction == "update" && lvlsChanged)
                            {
                                changeInheritedUsersByDepatment(depNew);
                            }
                        }
                        IntellectDepartments[depNew.Id] = depNew;
                        onNeedDynamicEvent<Department>(depOld, depNew);

                        return true;
                    }

                #endregion

                #region SETUP_DELDEPARTMENT

                case "SETUP_DELDEPARTMENT":
                    {
                        Department depOld;
                        // Departments are keyed by the department parameter's text.
                        if (IntellectDepartments.TryRemove(message.GetParam("department"), out depOld))
                        {
                            onNeedDynamicEvent<Department>(depOld, null);
                        }

                        return true;
                    }

                #endregion

                #region SETUP_CII

                case "SETUP_CII":
                    {
                        processCIIDynamicMessage(message, false);
                        return true;
                    }

                #endregion

                #region SETUP_DELCII

                case "SETUP_DELCII":
                    {
                        processCIIDynamicMessage(message, true);
                        return true;
                    }

                #endregion
            }

            return false;
        }

        #region Instance common methods

        /// <summary>
        /// Lazy, so the cache is read while the caller enumerates. Ids -1 and -2 (ALWAYS, NEVER)
        /// are skipped, and with activeOnly only entries with IsActive pass. Ids that are missing
        /// from IntellectLevels are skipped without error. A null user yields nothing.
        /// </summary>
        internal IEnumerable<Level> GetLevels(User user, bool activeOnly = true)
        {
            if (user != null)
            {
                foreach (var info in (activeOnly ?
                    user.Levels.Where(l => l.Id != -1 && l.Id != -2 && l.IsActive) : user.Levels.Where(l => l.Id != -1 && l.Id != -2)))
                {
                    Level level;
                    if (IntellectLevels.TryGetValue(info.Id, out level))
                    {
                        yield return level;
                    }
                }
            }
        }

        /// <summary>
        /// Same filtering as GetLevels, flattened to access points with no de-duplication. An
        /// access point listed by two of the user's levels is yielded twice.
        /// </summary>
        internal IEnumerable<Level.AccessPoint> GetAccessPoints(User user, bool activeOnly = true)
        {
            if (user != null)
            {
                foreach (var info in (activeOnly ?
                    user.Levels.Where(l => l.Id != -1 && l.Id != -2 && l.IsActive) : user.Levels.Where(l => l.Id != -1 && l.Id != -2)))
                {
                    Level level;
                    if (IntellectLevels.TryGetValue(info.Id, out level))
                    {
                        foreach (var ap in level.AccessPoints)
                        {
                            yield return ap;
                        }
                    }
                }
            }
        }

        #endregion

        #region Instance Initializations

        /// <summary>
        /// Level ids -2 and -1 are special entries that GetLevels and GetAccessPoints exclude from
        /// cache lookups.
        /// </summary>
        internal const int NEVER = -2;
        internal const int ALWAYS = -1;

        /// <summary>
        /// Single raises one OnUserDynamic per changed user, and Pack raises one
        /// OnUsersLevelsChanged for the whole batch. Ignore updates the cache without raising any
        /// event, because the switch has no case for it.
        /// </summary>
        internal enum BulkModes
        {
            Single = 0,
            Pack = 1,
            Ignore = 2
        }

        /// <summary>
        /// Passed to both User.TryParse overloads, so cards from the full configuration and from
        /// SETUP_PERSON messages receive the same transform.
        /// </summary>
        internal delegate User.Card CardTransformFunc(User.Card source);

        internal delegate void UserPostParseFunc(User source);

        private SprParser()
        {

        }

        /// <summary>
        /// Replaces any earlier instance, so cached data and earlier Init* settings (reader types,
        /// time zone and level parameters, delegates, bulk mode) are lost. Call it before the other
        /// Init* methods. When no dynamic list is given, the dynamic user parameter names become
        /// the values of the full-config dictionary, or an empty list if that was null too.
        /// </summary>
        internal static void Init(
            Dictionary<int, string> extUserParamsForFullCfg = null,
            Dictionary<int, string> extDepParams = null,
            List<string> extUserParamsForDynamic = null)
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

        internal static void InitUsersBulkMode(BulkModes mode)
        {
            _instance._usersBulkMode = mode;
        }

        /// <summary>
        /// Copies the arguments into a new list; with no arguments the list is empty rather than
        /// null.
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

        /// <summary>
        /// A null delegate throws, and the transform stays as it was.
        /// </summary>
        internal static void InitCardTransform(CardTransformFunc transformFunc)
        {
            _instance._cardTransformFunc = transformFunc ?? throw new ArgumentNullException("Delegate transformFunc cann`t be null");
        }

        internal static void InitUserPostParseFunc(UserPostParseFunc postParseFunc)
        {
            _instance._userPostParseFunc = postParseFunc ?? throw new ArgumentNullException("Delegate postParseFunc cann`t be null");
        }

        #endregion

        /// <summary>
        /// Returns null before Init has run.
        /// </summary>
        internal static SprParser Get()
        {
            return _instance;
        }

        #region Initial Parse

        /// <summary>
        /// Replaces the level, time zone, department, user and holiday caches with the message's
        /// contents; custom identifiers are not touched. After parsing, the five parameters are
        /// removed from the message and a full garbage collection is forced. This releases the
        /// large strings and means that a second call on the same message finds nothing to parse.
        /// </summary>
        internal void ParseSPRConfig(ITV.Misc.Msg fullMessage,
            string timeZonesParamName = "time_zones", 
            string levelsParamName = "access_levels",
            string usersParamName = "accounts", 
            string departmentsParamName = "departments",
            string holidaysParamName = "holidays")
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

            // Clearing first means the TryAdd calls in the parsers below fill an empty cache, so
            // the message's data replaces the earlier contents.
            IntellectDepartments.Clear();
            IntellectTimeZones.Clear();
            IntellectLevels.Clear();
            IntellectUsers.Clear();
            IntellectHolidays.Clear();

            //Порядок вызова методов имеет значение
            parseTimeZones(fullMessage.GetParam(timeZonesParamName));
            parseLevels(fullMessage.GetParam(levelsParamName));
            parseDepartments(fullMessage.GetParam(departmentsParamName));
            parsePersons(fullMessage.GetParam(usersParamName));
            parseHolidays(fullMessage.GetParam(holidaysParamName));

            fullMessage.RemoveParam(timeZonesParamName);
            fullMessage.RemoveParam(levelsParamName);
            fullMessage.RemoveParam(departmentsParamName);
            fullMessage.RemoveParam(usersParamName);
            fullMessage.RemoveParam(holidaysParamName);

            GC.Collect();
        }

        /// <summary>
        /// Clears once and then parses each named parameter into the same dictionary. When two
        /// parameters hold the same TypeIDKey, TryAdd keeps whichever entry arrives first.
        /// </summary>
        internal void ParseCustomIdentifiers(ITV.Misc.Msg fullMessage, params string[] ciiDataParamNames)
        {
            CustomIdentifiers.Clear();
            ciiDataParamNames.ToList().ForEach(pn => parseCustomIdentifiers(fullMessage.GetParam(pn)));
        }

        /// <summary>
        /// Each piece between separators is parsed on its own, and pieces that fail to parse are
        /// skipped. foreach over AsParallel does not guarantee input order, so when two time zones
        /// share a Number it is not defined which one TryAdd keeps. parseLevels and
        /// parseDepartments follow the same pattern.
        /// </summary>
        private void parseTimeZones(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                foreach (var sTimeZone in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
                {
                    Timezone timeZone;
                    if (Timezone.TryParse(sTimeZone, out timeZone))
                    {
                        IntellectTimeZones.TryAdd(timeZone.Number, timeZone);
                    }
                }
            }
        }

        private void parseLevels(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                foreach (var levelStr in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
                {
                    Level level;
                    if (Level.TryParse(levelStr, _readerTypes, out level))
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
                foreach (var depStr in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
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
        /// Walks the string with IndexOf instead of Split and parses each piece between separators
        /// as it goes. Empty pieces between adjacent separators still reach User.TryParse. A
        /// trailing separator adds no empty piece.
        /// </summary>
        private void parsePersons(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return;
            }

            var left = 0;
            while (left < str.Length)
            {
                // Example with a one-character separator S and input "aSb": the first pass finds S
                // at 1, takes "a" and sets left to 2. The second pass finds no separator, so index
                // becomes 3, takes "b" and sets left to 4, which ends the loop.
                var index = str.IndexOf(SeparatorConfig.SEPARATOR1, left);
                if (index == -1)
                {
                    if (left < str.Length)
                    {
                        index = str.Length;
                    }
                    else
                    { return; }
                }
                var chunk = str.Substring(left, index - left);
                left = index + 1;
                User user;
                if (User.TryParse(chunk, _cardTransformFunc, out user))
                {
                    if (_userPostParseFunc != null)
                    {
                        _userPostParseFunc(user);
                    }
                    IntellectUsers.TryAdd(user.Id, user);
                }
            }
        }

        /// <summary>
        /// TryParseExact tries these patterns in turn with a null provider, so the current
        /// culture's formatting rules apply. Text that matches none of them is dropped.
        /// </summary>
        private readonly string[] _dtFormats =
        {
            "dd-MM-yyyy",
            "dd-MM-yy",
            "dd-MM-yyyy HH:mm:ss",
            "dd.MM.yyyy",
            "dd.MM.yy"
        };

        /// <summary>
        /// Reads day0, day1, and so on, stopping at the first index with no parameter. Unparseable
        /// values are skipped but counting continues. Example: with day0, day1 and day3 present,
        /// day3 is never read because day2 ends the loop.
        /// </summary>
        private List<DateTime> parseHolidays(ITV.Misc.Msg sprMessage)
        {
            DateTime dt;
            var list = new List<DateTime>();
            var index = 0;
            while (sprMessage.ContainsParam(string.Format("day{0}", index)))
            {
                if (DateTime.TryParseExact(sprMessage.GetParam(string.Format("day{0}", index)),
                    _dtFormats, null, System.Globalization.DateTimeStyles.None, out dt))
                {
                    list.Add(dt);
                }

                index++;
            }

            return list;
        }

        /// <summary>
        /// Adds to the existing IntellectHolidays list, which ParseSPRConfig has already cleared.
        /// Because of AsParallel, the list order may differ from the order in the text.
        /// </summary>
        private void parseHolidays(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                DateTime dt;
                foreach (var holiStr in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
                {
                    if (DateTime.TryParseExact(holiStr, _dtFormats, null, System.Globalization.DateTimeStyles.None, out dt))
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

            // The text must split into exactly two parts, a header naming the type and its
            // parameter names and then the instances; any other count drops the whole parameter.
            var split = str.Split(SeparatorConfig.CII_PARAM_NAMES_DELIM);

            if (split.Length != 2)
            {
                return;
            }

            string objType;
            IReadOnlyList<string> paramNames;

            if (!CustomIdentifier.TryParseTypeAndParamNames(split[0], out objType, out paramNames))
            {
                return;
            }

            // Each instance is parsed with the header's type and names. Pieces that return null
            // are skipped, and the first entry seen for a TypeIDKey is kept.
            foreach (var chunk in split[1].Split(SeparatorConfig.CII_INSTANCE_DELIM).AsParallel())
            {
                var cii = CustomIdentifier.Parse(objType, paramNames, chunk);
                if (cii != null)
                {
                    CustomIdentifiers.TryAdd(cii.TypeIDKey, cii);
                }
            }
        }

        #endregion

        /// <summary>
        /// Selects this department's users who have at least one inherited level and builds a
        /// replacement for each through ChangeInheritedLevels. All replacements are collected first
        /// and written to IntellectUsers together, then reported in the configured bulk mode. If no
        /// user qualifies, nothing is written or raised.
        /// </summary>
        private void changeInheritedUsersByDepatment(Department actual)
        {
            var newLevs = new List<Tuple<User, User>>();
            foreach (var u in IntellectUsers.Values.Where(
                u => u.DepId == actual.Id && u.Levels.Any(l => l.Inherited == true)))
            {
                newLevs.Add(Tuple.Create(u, u.ChangeInheritedLevels(actual)));
            }

            if (newLevs.Count <= 0)
            {
                return;
            }

            // The cache is updated before any event fires, so handlers that read IntellectUsers
            // already see the new users.
            newLevs.ForEach(t => IntellectUsers[t.Item1.Id] = t.Item2);
            switch (_usersBulkMode)
            {
                case BulkModes.Single:
                    newLevs.ForEach(t => onNeedDynamicEvent<User>(t.Item1, t.Item2));
                    break;

                case BulkModes.Pack:
                    {
                        var handler = OnUsersLevelsChanged;
                        if (handler != null)
                        {
                            handler(this, new BulkDynamicArgs<User>(newLevs));
                        }
                    }
                    break;
            }
        }
    }
}
