/*
 * Process-wide cache of the access-control directory: time zones, levels, departments, users,
 * holidays and custom identifiers, held in collections on one singleton. Init creates the
 * instance, so it must run before Get or any other Init* call. The other Init* calls set reader
 * types, extra parameter maps, a card transform and a post-parse hook. ParseSPRConfig loads the
 * caches from one full message. OnDynamic applies single add, update and delete messages and
 * raises typed events that carry the old and new objects.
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
        #region Singleton

        /// <summary>
        /// Null until Init runs, so Get and the other static Init* methods return or dereference
        /// null before then.
        /// </summary>
        private static SprParser _instance;

        private SprParser()
        {
            // Single is the default, so unless InitUsersBulkMode is called, inherited-level
            // changes raise one OnUserDynamic per user.
            _usersBulkMode = BulkModes.Single;
        }

        internal static void Init(Dictionary<int, string> extUserParamsForFullCfg = null,
            Dictionary<int, string> extDepParams = null, List<string> extUserParamsForDynamic = null)
        {
            // Each Init call replaces the whole instance, so caches and event subscribers attached
            // to the previous instance are left behind on it.
            _instance = new SprParser();
            _instance.IntellectDepartments = new ConcurrentDictionary<string, Department>();
            _instance.IntellectTimeZones = new ConcurrentDictionary<int, Timezone>();
            _instance.IntellectLevels = new ConcurrentDictionary<int, Level>();
            _instance.IntellectUsers = new ConcurrentDictionary<string, User>();
            _instance.CustomIdentifiers = new ConcurrentDictionary<string, CustomIdentifier>();
            _instance.IntellectHolidays = new List<DateTime>();
            _instance._extUserParamsForFullCfg = extUserParamsForFullCfg ?? new Dictionary<int, string>();
            _instance._extDepParams = extDepParams ?? new Dictionary<int, string>();
            // With no dynamic list given, the values of the full-config map are used: {1: "a", 2:
            // "b"} gives ["a", "b"].
            _instance._extUserParamsForDynamic = extUserParamsForDynamic ?? _instance._extUserParamsForFullCfg.Values.ToList();
            _instance._extTimeZoneParams = new Dictionary<int, string>();
            _instance._extLevelParams = new Dictionary<int, string>();
            // Reader types stay null, and are passed to Level.TryParse as null, until
            // InitReaderTypes is called.
            _instance._readerTypes = null;
        }

        internal static void InitUsersBulkMode(BulkModes mode)
        {
            _instance._usersBulkMode = mode;
        }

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

        internal delegate User.Card CardTransformFunc(User.Card source);

        private CardTransformFunc _cardTransformFunc;

        /// <summary>
        /// A null delegate is rejected; until this is called, _cardTransformFunc stays null and is
        /// passed to User.TryParse as null.
        /// </summary>
        internal static void InitCardTransform(CardTransformFunc transformFunc)
        {
            if (transformFunc == null)
                throw new ArgumentNullException("Delegate transformFunc cann`t be null");

            _instance._cardTransformFunc = transformFunc;
        }

        internal delegate void UserPostParseFunc(User source);

        private UserPostParseFunc _userPostParseFunc;

        internal static void InitUserPostParseFunc(UserPostParseFunc postParseFunc)
        {
            if (postParseFunc == null)
                throw new ArgumentNullException("Delegate postParseFunc cann`t be null");

            _instance._userPostParseFunc = postParseFunc;
        }

        internal static SprParser Get()
        {
            return _instance;
        }
        
        #endregion

        /// <summary>
        /// Sentinel level ids; GetLevels and GetAccessPoints skip levels with these two values.
        /// </summary>
        internal const int NEVER = -2;
        internal const int ALWAYS = -1;

        private IReadOnlyDictionary<int, string> _extUserParamsForFullCfg;
        private IReadOnlyList<string> _extUserParamsForDynamic;
        private IReadOnlyDictionary<int, string> _extDepParams;
        private IReadOnlyDictionary<int, string> _extTimeZoneParams;
        private IReadOnlyDictionary<int, string> _extLevelParams;
        private IReadOnlyList<string> _readerTypes;
        private BulkModes _usersBulkMode;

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

        internal ConcurrentDictionary<int, Level> IntellectLevels { get; private set; }

        internal ConcurrentDictionary<string, User> IntellectUsers { get; private set; }

        internal ConcurrentDictionary<int, Timezone> IntellectTimeZones { get; private set; }

        internal ConcurrentDictionary<string, Department> IntellectDepartments { get; private set; }

        internal ConcurrentDictionary<string, CustomIdentifier> CustomIdentifiers { get; private set; }

        internal List<DateTime> IntellectHolidays { get; private set; }

        /// <summary>
        /// Key format for custom identifiers: type "X" with id "5" gives "X|5", matching the key
        /// that processCIIDynamicMessage builds for removal.
        /// </summary>
        internal static readonly string CII_TYPE_ID_FMT = "{0}|{1}";

        #region События

        internal event EventHandler<DynamicArgs<User>> OnUserDynamic;

        internal event EventHandler<DynamicArgs<Level>> OnLevelDynamic;

        internal event EventHandler<DynamicArgs<Timezone>> OnTimeZoneDynamic;

        internal event EventHandler<DynamicArgs<List<DateTime>>> OnHolidaysDynamic;

        internal event EventHandler<DynamicArgs<Department>> OnDepartmentDynamic;

        internal event EventHandler<DynamicArgs<CustomIdentifier>> OnIdentifierDynamic;

        internal event EventHandler<ChangeAreaIDArgs> OnUserAreaIDChanged;

        internal event EventHandler<BulkDynamicArgs<User>> OnUsersLevelsChanged;

        /// <summary>
        /// Chooses how changeInheritedUsersByDepatment reports changes. Single raises one
        /// OnUserDynamic per changed user, Pack raises one OnUsersLevelsChanged for all of them,
        /// and Ignore updates the cache without raising anything.
        /// </summary>
        internal enum BulkModes
        {
            Single,
            Pack,
            Ignore,
        }

        /// <summary>
        /// Chooses the event from the runtime type of either argument, so a pair with one null
        /// still reaches the right event. Two nulls raise nothing, and a handler that is not
        /// subscribed is skipped.
        /// </summary>
        private void onNeedDynamicEvent<T>(T objOld, T objNew, bool isRemoving = false)
        {
            if (objOld == null && objNew == null) return;

            if (objOld is User || objNew is User)
                if (OnUserDynamic != null) OnUserDynamic(this, new DynamicArgs<User>(objOld as User, objNew as User));

            if (objOld is Timezone || objNew is Timezone)
                if (OnTimeZoneDynamic != null)
                    OnTimeZoneDynamic(this, new DynamicArgs<Timezone>(objOld as Timezone, objNew as Timezone));

            if (objOld is Level || objNew is Level)
                if (OnLevelDynamic != null) OnLevelDynamic(this, new DynamicArgs<Level>(objOld as Level, objNew as Level));

            if (objOld is List<DateTime> || objNew is List<DateTime>)
                if (OnHolidaysDynamic != null)
                    OnHolidaysDynamic(this,
                        new DynamicArgs<List<DateTime>>(objOld as List<DateTime>, objNew as List<DateTime>));

            if (objOld is Department || objNew is Department)
                if (OnDepartmentDynamic != null)
                    OnDepartmentDynamic(this, new DynamicArgs<Department>(objOld as Department, objNew as Department));

            if (objOld is CustomIdentifier || objNew is CustomIdentifier)
                if (OnIdentifierDynamic != null)
                    OnIdentifierDynamic(this, new DynamicArgs<CustomIdentifier>(objOld as CustomIdentifier,
                        objNew as CustomIdentifier));
        }

        #endregion

        #region parsing config (full)

        /// <summary>
        /// Data-info descriptors are refreshed only for parameters present in the message, so an
        /// absent one keeps its previous value. The five caches are then cleared and refilled in a
        /// fixed order. The parameters are removed from the message and a full garbage collection
        /// is forced, which drops the message's references to the large strings.
        /// </summary>
        internal void ParseSPRConfig(Msg fullMessage, string timeZonesParamName = "time_zones",
            string levelsParamName = "access_levels", string usersParamName = "accounts",
            string departmentsParamName = "departments", string holidaysParamName = "holidays")
        {
            if (fullMessage.ContainsParam(usersParamName))
                UserDataInfo = FixedParamsDataInfo.GetInfoFromMessage(fullMessage, usersParamName);

            if (fullMessage.ContainsParam(departmentsParamName))
                DepartmentDataInfo = FixedParamsDataInfo.GetInfoFromMessage(fullMessage, departmentsParamName);

            if (fullMessage.ContainsParam(timeZonesParamName))
                TimeZoneDataInfo = ExtendedParamsDataInfo.GetInfoFromMessage(fullMessage, timeZonesParamName);

            if (fullMessage.ContainsParam(levelsParamName))
                AccessLevelDataInfo = ExtendedParamsDataInfo.GetInfoFromMessage(fullMessage, levelsParamName);

            // CustomIdentifiers is not cleared here; ParseCustomIdentifiers rebuilds it
            // separately.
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

            fullMessage.RemoveParam(timeZonesParamName);
            fullMessage.RemoveParam(levelsParamName);
            fullMessage.RemoveParam(departmentsParamName);
            fullMessage.RemoveParam(usersParamName);
            fullMessage.RemoveParam(holidaysParamName);
            GC.Collect();
        }

        internal void ParseCustomIdentifiers(Msg fullMessage, params string[] ciiDataParamNames)
        {
            // All identifiers are cleared first, then each named parameter is parsed in the order
            // given.
            CustomIdentifiers.Clear();
            ciiDataParamNames.ToList().ForEach(pn => parseCustomIdentifiers(fullMessage.GetParam(pn)));
        }

        private void parseTimeZones(string str)
        {
            if (string.IsNullOrEmpty(str)) return;

            // Items that fail to parse are skipped, and TryAdd keeps the first item when two share
            // a Number; the same rules apply to levels and departments.
            foreach (string tzStr in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
            {
                Timezone tzTmp;
                if (Timezone.TryParse(tzStr, out tzTmp))
                    IntellectTimeZones.TryAdd(tzTmp.Number, tzTmp);
            }
        }

        private void parseLevels(string str)
        {
            if (string.IsNullOrEmpty(str)) return;

            foreach (string lvlStr in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
            {
                Level lvlTmp;
                if (Level.TryParse(lvlStr, _readerTypes, out lvlTmp))
                    IntellectLevels.TryAdd(lvlTmp.Number, lvlTmp);
            }
        }

        private void parseDepartments(string str)
        {
            if (string.IsNullOrEmpty(str)) return;

            foreach (string depStr in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
            {
                Department depTmp;
                if (Department.TryParse(depStr, out depTmp))
                    IntellectDepartments.TryAdd(depTmp.Id, depTmp);
            }
        }

        /// <summary>
        /// Walks the string with IndexOf instead of Split, so only one person substring exists at a
        /// time. For "P1&lt;sep&gt;P2", the first pass takes P1, startOfSub moves past the
        /// separator, and the last piece runs to the end of the string. A trailing separator ends
        /// the loop, since startOfSub then reaches Length.
        /// </summary>
        private void parsePersons(string str)
        {
            if (string.IsNullOrEmpty(str)) return;
            
            int startOfSub = 0;
            while (startOfSub < str.Length)
            {
                int endOfSub = str.IndexOf(SeparatorConfig.SEPARATOR1, startOfSub);
                if (endOfSub == -1)
                {
                    if (startOfSub < str.Length)
                        endOfSub = str.Length;
                    else return;
                }

                string personStr = str.Substring(startOfSub, endOfSub - startOfSub);
                startOfSub = endOfSub + 1;
                User personTmp;
                if (User.TryParse(personStr, _cardTransformFunc, out personTmp))
                {
                    // The post-parse hook runs before the user is stored, as in the SETUP_PERSON
                    // path.
                    if (_userPostParseFunc != null) _userPostParseFunc.Invoke(personTmp);
                    // TryAdd keeps the first user when two entries share an Id.
                    IntellectUsers.TryAdd(personTmp.Id, personTmp);
                }
                personStr = null;
            }
        }

        /// <summary>
        /// Holiday dates are tried against these exact formats in turn; any other layout is
        /// skipped.
        /// </summary>
        private readonly string[] _dtFormats = { "dd-MM-yyyy", "dd-MM-yy", "dd-MM-yyyy HH:mm:ss", "dd.MM.yyyy", "dd.MM.yy" };

        /// <summary>
        /// Reads day0, day1 and so on, stopping at the first missing index. With day0, day1 and
        /// day3 present, day3 is never read. A value that is present but unparsable is skipped
        /// without stopping the loop.
        /// </summary>
        private List<DateTime> parseHolidays(Msg sprMessage)
        {
            List<DateTime> res = new List<DateTime>();
            DateTime holidayTmp;
            for (int i = 0; sprMessage.ContainsParam(string.Format("day{0}", i)); i++)
                if (DateTime.TryParseExact(sprMessage.GetParam(string.Format("day{0}", i)), _dtFormats, null, DateTimeStyles.None,
                    out holidayTmp)) res.Add(holidayTmp);
            return res;
        }

        private void parseHolidays(string str)
        {
            if (string.IsNullOrEmpty(str)) return;

            DateTime holidayTmp;
            foreach (string day in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
            {
                if (DateTime.TryParseExact(day, _dtFormats, null, DateTimeStyles.None, out holidayTmp))
                    IntellectHolidays.Add(holidayTmp);
            }
        }

        /// <summary>
        /// Expects exactly one header part and one instance part; any other split count, or an
        /// unparsable header, ignores the whole parameter.
        /// </summary>
        private void parseCustomIdentifiers(string str)
        {
            if (string.IsNullOrEmpty(str)) return;

            string[] splitted = str.Split(SeparatorConfig.CII_PARAM_NAMES_DELIM);
            if (splitted.Length != 2) return;

            string type;
            IReadOnlyList<string> paramNames;
            if (!CustomIdentifier.TryParseTypeAndParamNames(splitted[0], out type, out paramNames)) return;

            foreach (string cmStr in splitted[1].Split(SeparatorConfig.CII_INSTANCE_DELIM).AsParallel())
            {
                CustomIdentifier cm = CustomIdentifier.Parse(type, paramNames, cmStr);
                // Instances that parse to null are skipped, and TryAdd keeps the first instance
                // for a repeated "type|id" key.
                if (cm != null) CustomIdentifiers.TryAdd(cm.TypeIDKey, cm);
            }
        }

        #endregion

        #region working with dynamic events

        private void processCIIDynamicMessage(Msg message, bool remove)
        {
            string type = message.GetParam("objtype");
            string id = message.GetParam("objid");
            if (string.IsNullOrWhiteSpace(type) || string.IsNullOrWhiteSpace(id)) return;

            if (remove)
            {
                CustomIdentifier cmTmp;
                // Removal needs only objtype and objid; the event carries the removed identifier
                // as old and null as new.
                if (CustomIdentifiers.TryRemove(string.Format(CII_TYPE_ID_FMT, type, id), out cmTmp))
                    onNeedDynamicEvent(cmTmp, null);
                return;
            }

            //make CustomIdentifier
            string messType;
            IReadOnlyList<string> paramNames;
            // The type parsed from "prefix" must equal objtype; otherwise the message is ignored.
            if (!CustomIdentifier.TryParseTypeAndParamNames(message.GetParam("prefix"), out messType, out paramNames) ||
                messType != type) return;

            CustomIdentifier cm = CustomIdentifier.Parse(message, paramNames);
            if (cm == null) return;

            CustomIdentifier temp;
            // The previous entry, or null if there was none, is captured before being overwritten,
            // so the event distinguishes an add from an update.
            CustomIdentifiers.TryGetValue(cm.TypeIDKey, out temp);
            CustomIdentifiers[cm.TypeIDKey] = cm;
            onNeedDynamicEvent(temp, cm);
        }

        /// <summary>
        /// Returns true for every recognised action, even when parsing inside it fails and nothing
        /// changes. It returns false only for an unknown action, which lets the caller handle that
        /// action itself.
        /// </summary>
        internal bool OnDynamic(Msg message, IMessageSender coreSender)
        {
            string action = message.Action;
            switch (action)
            {
                case "SETUP_LEVEL":
                    Level newLevel;
                    if (Level.TryParse(message, _readerTypes, out newLevel))
                    {
                        Level oldLevel;
                        // Old value first, then overwrite: the same pattern as for users, time
                        // zones and departments, so subscribers get null as old for a new item.
                        IntellectLevels.TryGetValue(newLevel.Number, out oldLevel);
                        IntellectLevels[newLevel.Number] = newLevel;
                        onNeedDynamicEvent(oldLevel, newLevel);
                    }
                    break;
                case "SETUP_DELLEVEL":
                    Level lvlTmp;
                    if (IntellectLevels.TryRemove(message.GetParamAsInt32("level"), out lvlTmp))
                        onNeedDynamicEvent(lvlTmp, null);
                    break;
                case "SETUP_PERSON":
                    User newUser;
                    if (User.TryParse(ref message, _cardTransformFunc,
                        _extUserParamsForDynamic, out newUser))
                    {
                        User oldUser;
                        IntellectUsers.TryGetValue(newUser.Id, out oldUser);
                        // The hook runs before the user is stored, so subscribers and the cache
                        // see the adjusted user.
                        if (_userPostParseFunc != null) _userPostParseFunc.Invoke(newUser);
                        IntellectUsers[newUser.Id] = newUser;
                        onNeedDynamicEvent(oldUser, newUser);
                    }
                    break;
                case "SETUP_DELPERSON":
                {
                    // With core_reassign, the user is removed only when its value is 0; any other
                    // value is ignored. Without it, this branch only sends IS_USER_REMOVED back to
                    // the message source with "person_id<N>" and removes nothing; removal happens
                    // in the USER_REMOVED case.
                    bool isCoreReassign = message.ContainsParam("core_reassign");
                    if (isCoreReassign)
                    {
                        if (message.GetParamAsInt32("core_reassign") == 0)
                        {
                            User userTmp;
                            if (IntellectUsers.TryRemove(message.GetParam("person_id"), out userTmp))
                                onNeedDynamicEvent(userTmp, null);
                        }
                    }
                    else
                    {
                        Msg msg = new Msg(message.SourceType, message.SourceId, "IS_USER_REMOVED",
                            string.Format("{0}<{1}>", "person_id", message.GetParamAsInt32("person_id")));
                        coreSender.SendMsg(ref msg);
                    }
                }
                    break;
                case "USER_REMOVED":
                {
                    User userTmp;
                    if (IntellectUsers.TryRemove(message.GetParam("person_id"), out userTmp))
                        onNeedDynamicEvent(userTmp, null);
                }
                    break;
                case "SETUP_TIMEZONE":
                    Timezone newTimeZone;
                    if (Timezone.TryParse(message, out newTimeZone))
                    {
                        Timezone oldTimeZone;
                        IntellectTimeZones.TryGetValue(newTimeZone.Number, out oldTimeZone);
                        IntellectTimeZones[newTimeZone.Number] = newTimeZone;
                        onNeedDynamicEvent(oldTimeZone, newTimeZone);
                    }
                    break;
                case "SETUP_DELTIMEZONE":
                    Timezone tzTmp;
                    if (IntellectTimeZones.TryRemove(message.GetParamAsInt32("time_zone"), out tzTmp))
                        onNeedDynamicEvent(tzTmp, null);
                    break;
                case "SETUP_HOLIDAY":
                    // The holiday list is replaced as a whole, and the previous list object is
                    // passed as old.
                    List<DateTime> old = IntellectHolidays;
                    IntellectHolidays = parseHolidays(message);
                    onNeedDynamicEvent(old, IntellectHolidays);
                    break;
                case "PERSON_CHANGE_AREA":
                    User userTmp2;
                    if (IntellectUsers.TryGetValue(message.GetParam("person_id"), out userTmp2))
                    {
                        string oldAreaID = userTmp2.AreaID;
                        // The area is changed on the cached user in place, and only
                        // OnUserAreaIDChanged is raised, not OnUserDynamic.
                        userTmp2.AreaID = message.GetParam("area_id");
                        if (OnUserAreaIDChanged != null)
                            OnUserAreaIDChanged(this, new ChangeAreaIDArgs(userTmp2, oldAreaID));
                    }
                    break;
                case "SETUP_DEPARTMENT":
                    Department newDepartment;
                    if (Department.TryParse(message, out newDepartment))
                    {
                        Department oldDepartment;
                        IntellectDepartments.TryGetValue(newDepartment.Id, out oldDepartment);
                        // Inherited user levels are rebuilt only when core_reassign is present,
                        // obj_action is "update" and levels_changed is "1". This happens before
                        // the department is stored and its own event is raised.
                        bool isCoreReassignDepartment = message.ContainsParam("core_reassign");
                        if (isCoreReassignDepartment)
                        {
                            string action2 = message.GetParam("obj_action");
                            bool changeLevels = message.GetParam("levels_changed") == "1";
                            if (action2 == "update" && changeLevels) changeInheritedUsersByDepatment(newDepartment);
                        }
                        IntellectDepartments[newDepartment.Id] = newDepartment;
                        onNeedDynamicEvent(oldDepartment, newDepartment);
                    }
                    break;
                case "SETUP_DELDEPARTMENT":
                    Department dptTmp;
                    if (IntellectDepartments.TryRemove(message.GetParam("department"), out dptTmp))
                        onNeedDynamicEvent(dptTmp, null);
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

        #endregion

        #region helpers

        /// <summary>
        /// A lazy iterator: it returns nothing for a null user, skips sentinel and, if activeOnly,
        /// inactive level entries, and silently skips level ids that are not in the cache.
        /// </summary>
        internal IEnumerable<Level> GetLevels(User user, bool activeOnly = true)
        {
            if (user == null) yield break;

            foreach (User.LevelInfo info in activeOnly
                ? user.Levels.Where(l => l.Id != -1 && l.Id != -2 && l.IsActive)
                : user.Levels.Where(l => l.Id != -1 && l.Id != -2))
            {
                Level val;
                if (IntellectLevels.TryGetValue(info.Id, out val)) yield return val;
            }
        }

        /// <summary>
        /// Same filtering as GetLevels, but flattens the access points of each matched level into
        /// one sequence.
        /// </summary>
        internal IEnumerable<Level.AccessPoint> GetAccessPoints(User user, bool activeOnly = true)
        {
            if (user == null) yield break;

            foreach (User.LevelInfo info in activeOnly
                ? user.Levels.Where(l => l.Id != -1 && l.Id != -2 && l.IsActive)
                : user.Levels.Where(l => l.Id != -1 && l.Id != -2))
            {
                Level val;
                if (IntellectLevels.TryGetValue(info.Id, out val))
                    foreach (Level.AccessPoint accessPoint in val.AccessPoints)
                        yield return accessPoint;
            }
        }

        /// <summary>
        /// Finds users in this department that have at least one inherited level and replaces each
        /// with the result of ChangeInheritedLevels. It reports the changes according to
        /// _usersBulkMode, passing old and new user pairs.
        /// </summary>
        private void changeInheritedUsersByDepatment(Department actual)
        {
            List<Tuple<User, User>> usersForUpdate = new List<Tuple<User, User>>();
            foreach (
                User user in
                    IntellectUsers.Values.Where(u => u.DepId == actual.Id && u.Levels.Any(l => l.Inherited)))
            {
                usersForUpdate.Add(Tuple.Create(user, user.ChangeInheritedLevels(actual)));
            }
            // With no matching users, nothing is stored and no event is raised.
            if (usersForUpdate.Count <= 0) return;
            usersForUpdate.ForEach(t => IntellectUsers[t.Item1.Id] = t.Item2);
            switch (_usersBulkMode)
            {
                case BulkModes.Single:
                    usersForUpdate.ForEach(t => onNeedDynamicEvent(t.Item1, t.Item2));
                    break;
                case BulkModes.Pack:
                    if (OnUsersLevelsChanged != null)
                        OnUsersLevelsChanged(this, new BulkDynamicArgs<User>(usersForUpdate));
                    break;
            }
        }

        #endregion
    }
}
