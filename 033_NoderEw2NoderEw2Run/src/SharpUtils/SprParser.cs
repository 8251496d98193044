/*
 * Keeps one process-wide store of access-control reference data: time zones, levels, departments,
 * users, holidays and custom identifiers. A full configuration message fills the store, and
 * single-object dynamic messages then keep it current. Init must run first, because it creates the
 * instance and its empty collections. The other static Init* calls set optional parse settings,
 * and Get hands out the instance. ParseSPRConfig clears the collections and refills them from
 * separator-delimited strings. OnDynamic dispatches on the message action, replaces or removes one
 * entry and raises a typed event carrying the old and new values. GetLevels and GetAccessPoints
 * resolve a user's level references through the level dictionary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using SharpHandlers;

namespace SharpUtils {

	internal class SprParser {

		/// <summary>
		/// Null until Init runs. Every static Init* method dereferences it, so calling any of them
		/// before Init throws NullReferenceException.
		/// </summary>
		private static SprParser _instance;

		/// <summary>
		/// Selects how users whose inherited levels changed are reported. Single raises
		/// OnUserDynamic once per user, Pack raises OnUsersLevelsChanged once with every old/new
		/// pair, and Ignore raises nothing.
		/// </summary>
		internal enum BulkModes { Single, Pack, Ignore }

		/// <summary>
		/// Removal in processCIIDynamicMessage builds its key with this format, for example type
		/// "t" and id "5" give "t|5". It finds an entry only if that entry's TypeIDKey has the same
		/// layout.
		/// </summary>
		internal static readonly string CII_TYPE_ID_FMT = "{0}|{1}";

		/// <summary>
		/// Sentinel level ids. GetLevels and GetAccessPoints drop level references with NEVER or
		/// ALWAYS before any IntellectLevels lookup.
		/// </summary>
		internal const Int32 NEVER = -2;
		internal const Int32 ALWAYS = -1;

		/// <summary>
		/// Passed into User.TryParse for both full and dynamic parsing; InitCardTransform refuses
		/// null.
		/// </summary>
		internal delegate User.Card CardTransformFunc(User.Card source);
		/// <summary>
		/// Applied to each parsed user before the user is stored, both in parsePersons and in
		/// SETUP_PERSON.
		/// </summary>
		internal delegate void UserPostParseFunc(User source);

		/// <summary>
		/// ParseSPRConfig sets these only when the message holds the matching parameter; otherwise
		/// the value from an earlier parse remains.
		/// </summary>
		internal FixedParamsDataInfo UserDataInfo { get; private set; }
		internal FixedParamsDataInfo DepartmentDataInfo { get; private set; }
		internal ExtendedParamsDataInfo TimeZoneDataInfo { get; private set; }
		internal ExtendedParamsDataInfo AccessLevelDataInfo { get; private set; }

		/// <summary>
		/// These views expose the private maps and stay null until Init supplies at least empty
		/// collections.
		/// </summary>
		internal IEnumerable<KeyValuePair<Int32, String>> ExtUserParamsForFullCfg { get { return _extUserParamsForFullCfg; } }
		internal IEnumerable<String> ExtUserParamsForDynamic { get { return _extUserParamsForDynamic; } }
		internal IEnumerable<KeyValuePair<Int32, String>> ExtDepParams { get { return _extDepParams; } }
		internal IEnumerable<KeyValuePair<Int32, String>> ExtTimeZoneParams { get { return _extTimeZoneParams; } }
		internal IEnumerable<KeyValuePair<Int32, String>> ExtLevelParams { get { return _extLevelParams; } }

		/// <summary>
		/// Holiday strings are tried against these formats in order, using current-culture parsing
		/// because the provider passed is null.
		/// </summary>
		private readonly String[] _dtFormats = new[] { "dd-MM-yyyy", "dd-MM-yy", "dd-MM-yyyy HH:mm:ss", "dd.MM.yyyy", "dd.MM.yy" }; 

		private IReadOnlyDictionary<Int32, String> _extUserParamsForFullCfg;
		/// <summary>
		/// Defaults to a list of the values of the full-config map when Init gets no dynamic list.
		/// </summary>
		private IReadOnlyList<String> _extUserParamsForDynamic;
		private IReadOnlyDictionary<Int32, String> _extDepParams;
		private IReadOnlyDictionary<Int32, String> _extTimeZoneParams;
		private IReadOnlyDictionary<Int32, String> _extLevelParams;
		private CardTransformFunc _cardTransformFunc;
		private UserPostParseFunc _userPostParseFunc;
		/// <summary>
		/// Stays null until InitReaderTypes and is handed to Level.TryParse as given.
		/// </summary>
		private IReadOnlyList<String> _readerTypes;

		/// <summary>
		/// Levels and time zones are keyed by number, users and departments by string id, and
		/// custom identifiers by TypeIDKey. Only Init replaces these dictionaries; parsing and
		/// OnDynamic change them in place.
		/// </summary>
		internal ConcurrentDictionary<Int32, Level> IntellectLevels { get; private set; }
		internal ConcurrentDictionary<String, User> IntellectUsers { get; private set; }
		internal ConcurrentDictionary<Int32, Timezone> IntellectTimeZones { get; private set; }
		internal ConcurrentDictionary<String, Department> IntellectDepartments { get; private set; }
		internal ConcurrentDictionary<String, CustomIdentifier> CustomIdentifiers { get; private set; }
		/// <summary>
		/// Unlike the dictionaries, SETUP_HOLIDAY swaps in a new list, so a caller holding the old
		/// reference does not see the update. ParseSPRConfig, by contrast, clears and refills the
		/// current list in place.
		/// </summary>
		internal List<DateTime> IntellectHolidays { get; private set; }
		// динамическое обновление
		internal event EventHandler<DynamicArgs<User>> OnUserDynamic;
		/// <summary>
		/// Raised synchronously by onNeedDynamicEvent: the old value is null on an add and the new
		/// value is null on a removal.
		/// </summary>
		internal event EventHandler<DynamicArgs<Level>> OnLevelDynamic;
		internal event EventHandler<DynamicArgs<Timezone>> OnTimeZoneDynamic;
		internal event EventHandler<DynamicArgs<List<DateTime>>> OnHolidaysDynamic;
		internal event EventHandler<DynamicArgs<Department>> OnDepartmentDynamic;
		internal event EventHandler<DynamicArgs<CustomIdentifier>> OnIdentifierDynamic;
		/// <summary>
		/// Raised after AreaID already holds the new value; the args carry the previous one.
		/// </summary>
		internal event EventHandler<ChangeAreaIDArgs> OnUserAreaIDChanged;

		/// <summary>
		/// Starts as Single in the constructor; only InitUsersBulkMode changes it.
		/// </summary>
		private BulkModes _usersBulkMode;
		/// <summary>
		/// Raised only in Pack mode, once per department update, with every changed pair together.
		/// </summary>
		internal event EventHandler<BulkDynamicArgs<User>> OnUsersLevelsChanged;

		/// <summary>
		/// Chooses the event from the runtime type of whichever argument is non-null, testing User,
		/// Timezone, Level, holiday list, Department and CustomIdentifier in that order. If the
		/// matching event has no subscriber, the later branches fail their type tests too, so
		/// nothing is raised.
		/// </summary>
		private void onNeedDynamicEvent<T>(T objOld, T objNew, Boolean isRemoving = false) {
			if(objOld != null || objNew != null) {
				if((objOld is User || objNew is User) && OnUserDynamic != null) {
					OnUserDynamic(this, new DynamicArgs<User>(objOld as User, objNew as User));
				} else if((objOld is Timezone || objNew is Timezone) && OnTimeZoneDynamic != null) {
					OnTimeZoneDynamic(this, new DynamicArgs<Timezone>(objOld as Timezone, objNew as Timezone));
				} else if((objOld is Level || objNew is Level) && OnLevelDynamic != null) {
					OnLevelDynamic(this, new DynamicArgs<Level>(objOld as Level, objNew as Level));
				} else if((objOld is List<DateTime> || objNew is List<DateTime>) && OnHolidaysDynamic != null) {
					OnHolidaysDynamic(this, new DynamicArgs<List<DateTime>>(objOld as List<DateTime>, objNew as List<DateTime>));
				} else if((objOld is Department || objNew is Department) && OnDepartmentDynamic != null) {
					OnDepartmentDynamic(this, new DynamicArgs<Department>(objOld as Department, objNew as Department));
				} else if((objOld is CustomIdentifier || objNew is CustomIdentifier) && OnIdentifierDynamic != null) {
					OnIdentifierDynamic(this, new DynamicArgs<CustomIdentifier>(objOld as CustomIdentifier, objNew as CustomIdentifier));
				}
			}
		}

		/// <summary>
		/// Handles one custom-identifier message: remove drops the entry by type and id, while add
		/// or update parses a full identifier and overwrites any previous one.
		/// </summary>
		private void processCIIDynamicMessage(Msg message, Boolean remove) {
			var objType = message.GetParam("objtype");
			var objId = message.GetParam("objid");
			// Both objtype and objid are required; a message missing either is dropped without an
			// event.
			if(String.IsNullOrWhiteSpace(objType) || String.IsNullOrWhiteSpace(objId)) {
				return;
			}
			if(remove) {
				CustomIdentifier existing;
				// For example, objtype "t" and objid "5" give the key "t|5".
				if(CustomIdentifiers.TryRemove(String.Format(CII_TYPE_ID_FMT, objType, objId), out existing)) {
					onNeedDynamicEvent(existing, null);
				}
			} else {
				String typeName;
				IReadOnlyList<String> paramNames;
				// The prefix carries the type name and parameter names. An unparsable prefix, or a
				// type differing from objtype, stops the update.
				if(!CustomIdentifier.TryParseTypeAndParamNames(message.GetParam("prefix"), out typeName, out paramNames) || typeName != objType) {
					return;
				}
				var newValue = CustomIdentifier.Parse(message, paramNames);
				if(newValue != null) {
					// тут может быть как добавление, так и изменение
					CustomIdentifier existing;
					// Existing stays null when the key is new, so the event signals an add rather
					// than a change.
					CustomIdentifiers.TryGetValue(newValue.TypeIDKey, out existing);
					CustomIdentifiers[newValue.TypeIDKey] = newValue;
					onNeedDynamicEvent(existing, newValue);
				}
			}
		}

		/// <summary>
		/// Returns true for every action it knows, even when parsing fails or the target entry is
		/// absent; it returns false only for unknown actions. Each branch reads the old value,
		/// stores the new one and then raises the event.
		/// </summary>
		internal Boolean OnDynamic(Msg message, IMessageSender coreSender) {
			switch (message.Action) {
				case "SETUP_LEVEL": {
					Level objNew;
					// A parse failure leaves the store untouched and raises no event.
					if(Level.TryParse(message, _readerTypes, out objNew)) {
						// возвращает старое значение или null, если ключа до этого небыло
						Level objOld;
						IntellectLevels.TryGetValue(objNew.Number, out objOld);
						IntellectLevels[objNew.Number] = objNew;
						onNeedDynamicEvent(objOld, objNew);
					}
				}
				break;
				case "SETUP_DELLEVEL": {
					Level existing;
					// The level key comes from the "level" parameter read as Int32.
					if(IntellectLevels.TryRemove(message.GetParamAsInt32("level"), out existing)) {
						onNeedDynamicEvent<Level>(existing, null);
					}
				}
				break;
				case "SETUP_PERSON": {
					User objNew;
					// Dynamic parsing uses the dynamic parameter-name list, not the full-config
					// map used by parsePersons.
					if(User.TryParse(ref message, _cardTransformFunc, _extUserParamsForDynamic, out objNew)) {
						User objOld;
						IntellectUsers.TryGetValue(objNew.Id, out objOld);
						// The post-parse hook runs before storing, so both the stored user and the
						// event carry its changes.
						if(_userPostParseFunc != null) {
							_userPostParseFunc(objNew);
						}
						IntellectUsers[objNew.Id] = objNew;
						onNeedDynamicEvent<User>(objOld, objNew);
					}
				}
				break;
				case "SETUP_DELPERSON": {
					// With core_reassign present, only the value 0 removes the user here; any
					// other value leaves the user in place.
					if(message.ContainsParam("core_reassign")) {
						// новый CORE 1.6
						if(message.GetParamAsInt32("core_reassign") == 0) {
							// Без слияния
							User existing;
							if(IntellectUsers.TryRemove(message.GetParam("person_id"), out existing)) {
								onNeedDynamicEvent<User>(existing, null);
							}
						}
					} else {
						// Without core_reassign, the user is not removed yet. An IS_USER_REMOVED
						// query goes back to the message source, for example "person_id<42>", and
						// removal waits for USER_REMOVED.
						Msg isRemovedQ = new Msg(message.SourceType, message.SourceId, "IS_USER_REMOVED", String.Format("{0}<{1}>", "person_id", message.GetParamAsInt32("person_id")));
						coreSender.SendMsg(ref isRemovedQ);
					}
				}
				break;
				case "USER_REMOVED": {
					// новый CORE 1.7
					User existing;
					// USER_REMOVED removes the user with no further condition.
					if(IntellectUsers.TryRemove(message.GetParam("person_id"), out existing)) {
						onNeedDynamicEvent<User>(existing, null);
					}
				}
				break;
				case "SETUP_TIMEZONE": {
					Timezone objNew;
					if(Timezone.TryParse(message, out objNew)) {
						Timezone objOld;
						IntellectTimeZones.TryGetValue(objNew.Number, out objOld);
						IntellectTimeZones[objNew.Number] = objNew;
						onNeedDynamicEvent<Timezone>(objOld, objNew);
					}
				}
				break;
				case "SETUP_DELTIMEZONE": {
					Timezone existing;
					if(IntellectTimeZones.TryRemove(message.GetParamAsInt32("time_zone"), out existing)) {
						onNeedDynamicEvent<Timezone>(existing, null);
					}
				}
				break;
				case "SETUP_HOLIDAY": {
					// The whole list is replaced from the day0, day1, ... parameters, and the
					// previous list is passed as the old value.
					List<DateTime> objOld = IntellectHolidays;
					IntellectHolidays = parseHolidays(message);
					onNeedDynamicEvent<List<DateTime>>(objOld, IntellectHolidays);
				}
				break;
				case "PERSON_CHANGE_AREA": {
					User user;
					// Updates the stored User object in place without onNeedDynamicEvent; unknown
					// person ids are ignored.
					if(IntellectUsers.TryGetValue(message.GetParam("person_id"), out user)) {
						String oldValue = user.AreaID;
						user.AreaID = message.GetParam("area_id");
						if(OnUserAreaIDChanged != null) {
							OnUserAreaIDChanged(this, new ChangeAreaIDArgs(user, oldValue));
						}
					}
				}
				break;
				case "SETUP_DEPARTMENT": {
					Department objNew;
					// A parse failure leaves through break, so OnDynamic still returns true.
					if(!Department.TryParse(message, out objNew)) {
						break;
					}
					Department objOld;
					IntellectDepartments.TryGetValue(objNew.Id, out objOld);
					// Inherited user levels are recomputed only when core_reassign is present,
					// obj_action is "update" and levels_changed is "1"; in every other case no
					// user changes.
					if(message.ContainsParam("core_reassign")) {
						var actionName = message.GetParam("obj_action");
						var levelsChanged = message.GetParam("levels_changed") == "1";
						if(actionName == "update" && levelsChanged) {
							// старая реализация CORE: для сотрудников (и без учетом top) заменялось дерево уровней 
							//   => необходимость обновления их доступа
							// новая реализация CORE: при смене надотдела - реакция по levels_changed
							//   => необходимость обновления их доступа
							changeInheritedUsersByDepatment(objNew);
						}
					}
					// только после перемаппинга
					IntellectDepartments[objNew.Id] = objNew;
					onNeedDynamicEvent<Department>(objOld, objNew);
				}
				break;
				case "SETUP_DELDEPARTMENT": {
					Department existing;
					if(IntellectDepartments.TryRemove(message.GetParam("department"), out existing)) {
						onNeedDynamicEvent<Department>(existing, null);
						// CORE: "При динамическом обновлении доступ сотрудников не меняется"
					}
				}
				break;
				case "SETUP_CII": {
					processCIIDynamicMessage(message, false);
				}
				break;
				case "SETUP_DELCII": {
					processCIIDynamicMessage(message, true);
				}
				break;
				default:
					return false;
			}
			return true;
		}

		/// <summary>
		/// Lazy iterator: a null user yields nothing, and activeOnly also drops inactive
		/// references. References to levels missing from IntellectLevels are skipped. Results
		/// follow the order of user.Levels and read the dictionary at enumeration time.
		/// </summary>
		internal IEnumerable<Level> GetLevels(User user, Boolean activeOnly = true) {
			if(user != null) {
				foreach(var info in (activeOnly ? user.Levels.Where(l => l.Id != ALWAYS && l.Id != NEVER && l.IsActive) : user.Levels.Where(l => l.Id != ALWAYS && l.Id != NEVER))) {
					Level lvl;
					if(IntellectLevels.TryGetValue(info.Id, out lvl)) {
						yield return lvl;
					}
				}
			}
		}

		/// <summary>
		/// Same filtering as GetLevels, but flattens each found level's access points. A point
		/// shared by two levels is yielded twice.
		/// </summary>
		internal IEnumerable<Level.AccessPoint> GetAccessPoints(User user, Boolean activeOnly = true) {
			if(user != null) {
				foreach(var info in (activeOnly ? user.Levels.Where(l => l.Id != ALWAYS && l.Id != NEVER && l.IsActive) : user.Levels.Where(l => l.Id != ALWAYS && l.Id != NEVER))) {
					Level lvl;
					if(IntellectLevels.TryGetValue(info.Id, out lvl)) {
						foreach(var ap in lvl.AccessPoints) {
							yield return ap;
						}
					}
				}
			}
		}

		/// <summary>
		/// Private, so the only instance is the one Init creates.
		/// </summary>
		private SprParser() {
			_usersBulkMode = BulkModes.Single;
		}

		/// <summary>
		/// Every call replaces the instance and all its collections. Handlers attached to the
		/// previous instance and settings from earlier Init* calls are lost, so the other Init*
		/// methods must follow Init.
		/// </summary>
		internal static void Init(Dictionary<Int32, String> extUserParamsForFullCfg = null, Dictionary<Int32, String> extDepParams = null, List<String> extUserParamsForDynamic = null) {
			_instance = new SprParser();
			_instance.IntellectDepartments = new ConcurrentDictionary<String, Department>();
			_instance.IntellectTimeZones = new ConcurrentDictionary<Int32, Timezone>();
			_instance.IntellectLevels = new ConcurrentDictionary<Int32, Level>();
			_instance.IntellectUsers = new ConcurrentDictionary<String, User>();
			_instance.CustomIdentifiers = new ConcurrentDictionary<String, CustomIdentifier>();
			_instance.IntellectHolidays = new List<DateTime>();
			_instance._extUserParamsForFullCfg = extUserParamsForFullCfg ?? new Dictionary<Int32, String>();
			_instance._extDepParams = extDepParams ?? new Dictionary<Int32, String>();
			// The default is a snapshot list of the full-config map's values, taken at Init time.
			_instance._extUserParamsForDynamic = extUserParamsForDynamic ?? _instance._extUserParamsForFullCfg.Values.ToList();
			_instance._extTimeZoneParams = new Dictionary<Int32, String>();
			_instance._extLevelParams = new Dictionary<Int32, String>();
			_instance._readerTypes = null;
		}

		internal static void InitUsersBulkMode(BulkModes mode) {
			_instance._usersBulkMode = mode;
		}

		/// <summary>
		/// Passing an explicit null array makes ToList throw ArgumentNullException.
		/// </summary>
		internal static void InitReaderTypes(params String[] types) {
			_instance._readerTypes = types.ToList();
		}

		internal static void InitTimeZoneExParams(Dictionary<Int32, String> extTimeZoneParams) {
			_instance._extTimeZoneParams = extTimeZoneParams ?? new Dictionary<Int32, String>();
		}

		internal static void InitAccessLevelExParams(Dictionary<Int32, String> extLevelParams) {
			_instance._extLevelParams = extLevelParams ?? new Dictionary<Int32, String>();
		}

		internal static void InitCardTransform(CardTransformFunc transformFunc) {
			if(transformFunc == null) {
				throw new ArgumentNullException("Delegate transformFunc cann`t be null");
			}

			_instance._cardTransformFunc = transformFunc;
		}

		internal static void InitUserPostParseFunc(UserPostParseFunc postParseFunc) {
			if(postParseFunc == null) {
				throw new ArgumentNullException("Delegate postParseFunc cann`t be null");
			}

			_instance._userPostParseFunc = postParseFunc;
		}

		/// <summary>
		/// Returns null before the first Init.
		/// </summary>
		internal static SprParser Get() {
			return _instance;
		}

		/// <summary>
		/// Format info is refreshed only for the parameters present. Every collection except
		/// CustomIdentifiers is then cleared and refilled in the order time zones, levels,
		/// departments, users, holidays. No dynamic events are raised for entries discarded or
		/// added.
		/// </summary>
		internal void ParseSPRConfig(Msg fullMessage,
				String timeZonesParamName = "time_zones", // Dictionary<Int32, TimeZone>
				String levelsParamName = "access_levels", // Dictionary<Int32, Level>
				String usersParamName = "accounts", // Dictionary<String, User>
				String departmentsParamName = "departments", // Dictionary<String, Department>
				String holidaysParamName = "holidays" // List<DateTime>
			) {
			// новая информация о форматах 
			if(fullMessage.ContainsParam(usersParamName)) {
				UserDataInfo = FixedParamsDataInfo.GetInfoFromMessage(fullMessage, usersParamName);
			}
			if(fullMessage.ContainsParam(departmentsParamName)) {
				DepartmentDataInfo = FixedParamsDataInfo.GetInfoFromMessage(fullMessage, departmentsParamName);
			}
			if(fullMessage.ContainsParam(timeZonesParamName)) {
				TimeZoneDataInfo = ExtendedParamsDataInfo.GetInfoFromMessage(fullMessage, timeZonesParamName);
			}
			if(fullMessage.ContainsParam(levelsParamName)) {
				AccessLevelDataInfo = ExtendedParamsDataInfo.GetInfoFromMessage(fullMessage, levelsParamName);
			}

			// служебное
			IntellectDepartments.Clear();
			IntellectTimeZones.Clear();
			IntellectLevels.Clear();
			IntellectUsers.Clear();
			IntellectHolidays.Clear();
			// собственно данные
			parseTimeZones(fullMessage.GetParam(timeZonesParamName));
			parseLevels(fullMessage.GetParam(levelsParamName));
			parseDepartments(fullMessage.GetParam(departmentsParamName));
			parsePersons(fullMessage.GetParam(usersParamName));
			parseHolidays(fullMessage.GetParam(holidaysParamName));
			// за ненужностью удалим исходные данные
			fullMessage.RemoveParam(timeZonesParamName);
			fullMessage.RemoveParam(levelsParamName);
			fullMessage.RemoveParam(departmentsParamName);
			fullMessage.RemoveParam(usersParamName);
			fullMessage.RemoveParam(holidaysParamName);

			// Forces a collection after the large source strings are dropped.
			GC.Collect();
		}

		/// <summary>
		/// Clears first, then parses each named parameter in turn. Because entries are added with
		/// TryAdd, an identifier key repeated in a later parameter keeps its earlier value.
		/// </summary>
		internal void ParseCustomIdentifiers(Msg fullMessage, params String[] ciiDataParamNames) {
			CustomIdentifiers.Clear();
			ciiDataParamNames.ToList().ForEach(pn => parseCustomIdentifiers(fullMessage.GetParam(pn)));
		}

		/// <summary>
		/// Unparsable items are skipped. With duplicate numbers TryAdd keeps whichever arrives
		/// first, and AsParallel does not preserve input order, so which duplicate wins is not
		/// fixed.
		/// </summary>
		private void parseTimeZones(String str) {
			if(!String.IsNullOrEmpty(str)) {
				// параллельная обработка
				foreach(var item in str.Split(SeparatorConfig.SEPARATOR1).AsParallel()) {
					Timezone newTimezone;
					if(Timezone.TryParse(item, out newTimezone)) {
						// через локальную переменную - есть всякие нюансы с ref
						IntellectTimeZones.TryAdd(newTimezone.Number, newTimezone);
					}
				}
			}
		}

		/// <summary>
		/// Same skip and duplicate rules as parseTimeZones, with _readerTypes passed to each Level
		/// parse.
		/// </summary>
		private void parseLevels(String str) {
			if(!String.IsNullOrEmpty(str)) {
				// параллельная обработка
				foreach(var item in str.Split(SeparatorConfig.SEPARATOR1).AsParallel()) {
					Level level;
					if(Level.TryParse(item, _readerTypes, out level)) {
						IntellectLevels.TryAdd(level.Number, level);
					}
				}
			}
		}

		/// <summary>
		/// Same skip and duplicate rules as parseTimeZones, keyed by department id.
		/// </summary>
		private void parseDepartments(String str) {
			if(!String.IsNullOrEmpty(str)) {
				// параллельная обработка
				foreach(var item in str.Split(SeparatorConfig.SEPARATOR1).AsParallel()) {
					Department department;
					if(Department.TryParse(item, out department)) {
						IntellectDepartments.TryAdd(department.Id, department);
					}
				}
			}
		}

		/// <summary>
		/// Walks the string by index instead of Split. For example, with a one-character separator
		/// S, "ASB" gives items "A" and "B". A trailing separator adds no empty item, while a
		/// doubled separator passes an empty item to User.TryParse. Items are handled in string
		/// order, so the first duplicate id wins.
		/// </summary>
		private void parsePersons(String str) {
			if(String.IsNullOrEmpty(str)) {
				return;
			}
			var start = 0;
			while(start < str.Length) {
				var end = str.IndexOf(SeparatorConfig.SEPARATOR1, start);
				if(end == -1) {
					if(start < str.Length) {
						end = str.Length;
					} else {
						// ошибка в данных
						return;
					}
				}
				var item = str.Substring(start, end - start);
				// The next item starts one character past the separator found.
				start = end + 1;
				User user;
				if(User.TryParse(item, _cardTransformFunc, out user)) {
					if(_userPostParseFunc != null) {
						_userPostParseFunc(user);
					}
					IntellectUsers.TryAdd(user.Id, user);
				}
			}
		}

		/// <summary>
		/// Reads day0, day1, ... and stops at the first missing index, so day0, day1 and day3 yield
		/// only day0 and day1. Unparsable values are skipped without ending the scan.
		/// </summary>
		private List<DateTime> parseHolidays(Msg sprMessage) {
			var ret = new List<DateTime>();
			DateTime curr;
			Int32 i = 0;
			while(sprMessage.ContainsParam(String.Format("day{0}", i))) {
				if(DateTime.TryParseExact(sprMessage.GetParam(String.Format("day{0}", i)), _dtFormats, null, System.Globalization.DateTimeStyles.None, out curr)) {
					ret.Add(curr);
				}
				i++;
			}
			return ret;
		}

		/// <summary>
		/// Appends to the current list. Input order is not kept because of AsParallel, duplicates
		/// are kept, and unparsable items are skipped.
		/// </summary>
		private void parseHolidays(String str) {
			if(!String.IsNullOrEmpty(str)) {
				DateTime curr;
				foreach(var item in str.Split(SeparatorConfig.SEPARATOR1).AsParallel()) {
					if(DateTime.TryParseExact(item, _dtFormats, null, System.Globalization.DateTimeStyles.None, out curr)) {
						IntellectHolidays.Add(curr);
					}
				}
			}
		}

		/// <summary>
		/// Expects exactly two sections, a header naming the type and its parameter names followed
		/// by the instance list. Any other count, or a bad header, drops the whole string.
		/// </summary>
		private void parseCustomIdentifiers(String str) {
			if(String.IsNullOrEmpty(str)) {
				return;
			}
			// [0] - название свойства в отформатированном виде - "имя:параметр1_имя,...,параметрN_имя"
			// [1] - список строк с параметрами
			var sections = str.Split(SeparatorConfig.CII_PARAM_NAMES_DELIM);
			if(sections.Length != 2) {
				return;
			}
			String typeName;
			IReadOnlyList<String> paramNames;
			if(!CustomIdentifier.TryParseTypeAndParamNames(sections[0], out typeName, out paramNames)) {
				return;
			}
			// Instances that fail to parse are skipped, and a duplicate key keeps the first one
			// added.
			foreach(var item in sections[1].Split(SeparatorConfig.CII_INSTANCE_DELIM).AsParallel()) {
				var identifier = CustomIdentifier.Parse(typeName, paramNames, item);
				if(identifier != null) {
					CustomIdentifiers.TryAdd(identifier.TypeIDKey, identifier);
				}
			}
		}

		/// <summary>
		/// Recomputes levels only for users whose DepId equals this department and who hold at
		/// least one inherited level. Each pair keeps the old user and the new User from
		/// ChangeInheritedLevels.
		/// </summary>
		private void changeInheritedUsersByDepatment(Department actual) {
			var changedUsers = new List<Tuple<User, User>>();
			foreach(var user in IntellectUsers.Values.Where(u => u.DepId == actual.Id && u.Levels.Any(l => l.Inherited))) {
				changedUsers.Add(Tuple.Create(user, user.ChangeInheritedLevels(actual)));
			}
			if(changedUsers.Count <= 0) {
				return;
			}
			// Replacements are stored before any event, so handlers see the updated dictionary.
			changedUsers.ForEach(t => IntellectUsers[t.Item1.Id] = t.Item2);
			switch (_usersBulkMode) {
				case BulkModes.Single:
					changedUsers.ForEach(t => onNeedDynamicEvent(t.Item1, t.Item2));
					break;
				case BulkModes.Pack:
					var eh = OnUsersLevelsChanged;
					if(eh != null) {
						eh(this, new BulkDynamicArgs<User>(changedUsers));
					}
					break;
				// Any mode value other than Single or Pack falls through to Ignore.
				default:
				case BulkModes.Ignore:
					// игнорируем
					break;
			}
		}

	}
}
