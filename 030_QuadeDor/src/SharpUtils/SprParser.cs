/*
 * Keeps a single shared cache of levels, users, time zones, departments, custom identifiers and
 * holidays. ParseSPRConfig and ParseCustomIdentifiers fill the cache in bulk from delimited
 * strings. OnDynamic then keeps it current from per-object add, update and remove messages and
 * raises a typed event carrying the old and new objects. Init must run first, because it creates
 * the instance and its dictionaries. The optional Init* helpers then set reader types, parse hooks
 * and bulk mode on that instance, and Get returns it. A new Init call replaces the instance and
 * drops everything cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Globalization;

namespace SharpUtils
{
	internal class SprParser
	{
		/// <summary>
		/// This field is null until Init runs, so Get returns null before then and every static
		/// Init* helper would throw a NullReferenceException.
		/// </summary>
		private static SprParser _instance;

		/// <summary>
		/// Sentinel level IDs. GetLevels and GetAccessPoints filter them out because they have no
		/// entry to look up in IntellectLevels.
		/// </summary>
		internal const int NEVER = -2;
		internal const int ALWAYS = -1;

		/// <summary>
		/// These maps are never null after Init: a missing argument becomes an empty dictionary,
		/// both in Init and in the two ExParams setters.
		/// </summary>
		private IReadOnlyDictionary<int, string> _extUserParamsForFullCfg,
			_extDepParams,
			_extTimeZoneParams,
			_extLevelParams;

		private IReadOnlyList<string> _extUserParamsForDynamic;

		private CardTransformFunc _cardTransformFunc;
		private UserPostParseFunc _userPostParseFunc;

		private IReadOnlyList<string> _readerTypes;

		/// <summary>
		/// This field decides how changeInheritedUsersByDepatment reports rebuilt users. Single
		/// raises one OnUserDynamic event per user, Pack raises one OnUsersLevelsChanged event, and
		/// Ignore stores the users silently.
		/// </summary>
		private BulkModes _usersBulkMode;

		/// <summary>
		/// ParseSPRConfig sets each of these four properties only when the full message contains
		/// the matching parameter; otherwise the previous value is kept.
		/// </summary>
		internal FixedParamsDataInfo UserDataInfo { get; private set; }
		internal FixedParamsDataInfo DepartmentDataInfo { get; private set; }
		internal ExtendedParamsDataInfo TimeZoneDataInfo { get; private set; }
		internal ExtendedParamsDataInfo AccessLevelDataInfo { get; private set; }

		internal IEnumerable<KeyValuePair<int, string>> ExtUserParamsForFullCfg => _extUserParamsForFullCfg;
		internal IEnumerable<string> ExtUserParamsForDynamic => _extUserParamsForDynamic;
		internal IEnumerable<KeyValuePair<int, string>> ExtDepParams => _extDepParams;
		internal IEnumerable<KeyValuePair<int, string>> ExtTimeZoneParams => _extTimeZoneParams;
		internal IEnumerable<KeyValuePair<int, string>> ExtLevelParams => _extLevelParams;

		internal enum BulkModes { Single, Pack, Ignore }
		internal delegate User.Card CardTransformFunc(User.Card source);
		internal delegate void UserPostParseFunc(User source);

		internal ConcurrentDictionary<int, Level> IntellectLevels { get; private set; }
		internal ConcurrentDictionary<string, User> IntellectUsers { get; private set; }
		internal ConcurrentDictionary<int, Timezone> IntellectTimeZones { get; private set; }
		internal ConcurrentDictionary<string, Department> IntellectDepartments { get; private set; }
		internal ConcurrentDictionary<string, CustomIdentifier> CustomIdentifiers { get; private set; }
		internal List<DateTime> IntellectHolidays { get; private set; }

		internal event EventHandler<DynamicArgs<User>> OnUserDynamic;
		internal event EventHandler<DynamicArgs<Level>> OnLevelDynamic;
		internal event EventHandler<DynamicArgs<Timezone>> OnTimeZoneDynamic;
		internal event EventHandler<DynamicArgs<List<DateTime>>> OnHolidaysDynamic;
		internal event EventHandler<DynamicArgs<Department>> OnDepartmentDynamic;
		internal event EventHandler<DynamicArgs<CustomIdentifier>> OnIdentifierDynamic;
		internal event EventHandler<ChangeAreaIDArgs> OnUserAreaIDChanged;
		internal event EventHandler<BulkDynamicArgs<User>> OnUsersLevelsChanged;

		/// <summary>
		/// The runtime type of either argument picks the event, so a removal with a null new value
		/// is routed by the old object. The method returns after the first event it raises. If the
		/// matching handler is null, the other type checks also fail and nothing is raised. When
		/// both values are null, nothing happens.
		/// </summary>
		private void onNeedDynamicEvent<T>(T objOld, T objNew, bool isRemoving = false)
		{
			if (objOld == null && objNew == null)
				return;

			if (objOld is User || objNew is User)
			{
				if (OnUserDynamic != null)
				{
					OnUserDynamic(this, new DynamicArgs<User>(objOld as User, objNew as User));
					return;
				}
			}
			if (objOld is Timezone || objNew is Timezone)
			{
				if (OnTimeZoneDynamic != null)
				{
					OnTimeZoneDynamic(this, new DynamicArgs<Timezone>(objOld as Timezone, objNew as Timezone));
					return;
				}
			}
			if (objOld is Level || objNew is Level)
			{
				if (OnLevelDynamic != null)
				{
					OnLevelDynamic(this, new DynamicArgs<Level>(objOld as Level, objNew as Level));
					return;
				}
			}
			if (objOld is List<DateTime> || objNew is List<DateTime>)
			{
				if (OnHolidaysDynamic != null)
				{
					OnHolidaysDynamic(this, new DynamicArgs<List<DateTime>>(objOld as List<DateTime>, objNew as List<DateTime>));
					return;
				}
			}
			if (objOld is Department || objNew is Department)
			{
				if (OnDepartmentDynamic != null)
				{
					OnDepartmentDynamic(this, new DynamicArgs<Department>(objOld as Department, objNew as Department));
					return;
				}
			}
			if (objOld is CustomIdentifier || objNew is CustomIdentifier)
			{
				if (OnIdentifierDynamic != null)
				{
					OnIdentifierDynamic(this, new DynamicArgs<CustomIdentifier>(objOld as CustomIdentifier, objNew as CustomIdentifier));
					return;
				}
			}
		}

		/// <summary>
		/// Builds the composite key in the form type, then id. For example, type "A" and id "7"
		/// give "A|7". Removal builds its key with this format, so it finds an entry only when
		/// TypeIDKey has the same form.
		/// </summary>
		internal static readonly string CII_TYPE_ID_FMT = "{0}|{1}";

		/// <summary>
		/// Removal needs only objtype and objid. An add also needs the prefix to parse and its type
		/// to equal objtype; a mismatch is silently ignored. An accepted add replaces any entry
		/// with the same key and reports the replaced value as the old one.
		/// </summary>
		private void processCIIDynamicMessage(ITV.Misc.Msg message, bool remove)
		{
			var objType = message.GetParam("objtype");
			var objId = message.GetParam("objid");

			if (string.IsNullOrWhiteSpace(objType) || string.IsNullOrWhiteSpace(objId))
			{
				return;
			}

			if (remove)
			{
				if (CustomIdentifiers.TryRemove(string.Format(CII_TYPE_ID_FMT, objType, objId), out var cii))
					onNeedDynamicEvent(cii, null);

				return;
			}

			if (!CustomIdentifier.TryParseTypeAndParamNames(message.GetParam("prefix"),
				out var addType,
				out var addParamNames))
			{
				return;
			}

			if (addType != objType)
				return;

			var ci = CustomIdentifier.Parse(message, addParamNames);
			if (ci != null)
			{
				// The existing value is read before it is overwritten, so the event receives the
				// previous version, or null for a new key.
				CustomIdentifiers.TryGetValue(ci.TypeIDKey, out var old);

				CustomIdentifiers[ci.TypeIDKey] = ci;
				onNeedDynamicEvent(old, ci);
			}
		}

		/// <summary>
		/// Returns true for every recognised action, even when parsing fails and nothing changes.
		/// It returns false only for other actions, which the caller can then handle itself.
		/// </summary>
		internal bool OnDynamic(ITV.Misc.Msg message, SharpHandlers.IMessageSender coreSender)
		{
			switch (message.Action)
			{
				case "SETUP_LEVEL":
					if (Level.TryParse(message, _readerTypes, out var addLevel))
					{
						IntellectLevels.TryGetValue(addLevel.Number, out var old);

						IntellectLevels[addLevel.Number] = addLevel;
						onNeedDynamicEvent(old, addLevel);
					}
					break;
				case "SETUP_DELLEVEL":
					if (IntellectLevels.TryRemove(message.GetParamAsInt32("level"), out var removedLevel))
						onNeedDynamicEvent(removedLevel, null);
					break;
				case "SETUP_PERSON":
					if (User.TryParse(ref message, _cardTransformFunc, _extUserParamsForDynamic, out var addUser))
					{
						IntellectUsers.TryGetValue(addUser.Id, out var old);
						// The post-parse hook runs before the user is stored, so both the cached
						// object and the event see its changes.
						if (_userPostParseFunc != null)
							_userPostParseFunc(addUser);

						IntellectUsers[addUser.Id] = addUser;
						onNeedDynamicEvent(old, addUser);
					}
					break;
				case "SETUP_DELPERSON":
					// With core_reassign present, the user is removed only when its value is 0.
					// Without it, nothing is removed here; instead an IS_USER_REMOVED query is
					// sent back to the source, and removal happens in the USER_REMOVED branch if
					// that message arrives. For example, person_id 15 is sent as "person_id<15>".
					if (message.ContainsParam("core_reassign"))
					{
						if (message.GetParamAsInt32("core_reassign") == 0)
						{
							if (IntellectUsers.TryRemove(message.GetParam("person_id"), out var removedUser))
								onNeedDynamicEvent(removedUser, null);
						}
					}
					else
					{
						var requestMessage = new ITV.Misc.Msg(message.SourceType,
							message.SourceId,
							"IS_USER_REMOVED",
							string.Format("{0}<{1}>", "person_id", message.GetParamAsInt32("person_id")));

						coreSender.SendMsg(ref requestMessage);
					}
					break;
				case "USER_REMOVED":
					if (IntellectUsers.TryRemove(message.GetParam("person_id"), out var rUser))
						onNeedDynamicEvent(rUser, null);
					break;
				case "SETUP_TIMEZONE":
					if (Timezone.TryParse(message, out var addTimezone))
					{
						IntellectTimeZones.TryGetValue(addTimezone.Number, out var old);

						IntellectTimeZones[addTimezone.Number] = addTimezone;
						onNeedDynamicEvent(old, addTimezone);
					}
					break;
				case "SETUP_DELTIMEZONE":
					if (IntellectTimeZones.TryRemove(message.GetParamAsInt32("time_zone"), out var removedTimezone))
						onNeedDynamicEvent(removedTimezone, null);
					break;
				case "SETUP_HOLIDAY":
					// Holidays are replaced as a whole list, not merged. Both lists are non-null,
					// so the event fires even when both are empty.
					var old_ = IntellectHolidays;
					IntellectHolidays = parseHolidays(message);
					onNeedDynamicEvent(old_, IntellectHolidays);
					break;
				// The cached user is changed in place, so no old object exists; the event carries
				// the user and its previous area ID instead. An unknown person_id is ignored.
				case "PERSON_CHANGE_AREA":
					if (IntellectUsers.TryGetValue(message.GetParam("person_id"), out var external))
					{
						var old = external.AreaID;
						external.AreaID = message.GetParam("area_id");

						if (OnUserAreaIDChanged != null)
							OnUserAreaIDChanged(this, new ChangeAreaIDArgs(external, old));
					}
					break;
				case "SETUP_DEPARTMENT":
					if (Department.TryParse(message, out var add))
					{
						/* reassign block */
						if (message.ContainsParam("core_reassign"))
						{
							string objAction = message.GetParam("obj_action");
							bool levelsChanged = message.GetParam("levels_changed") == "1";
							if (objAction == "update" && levelsChanged)
								changeInheritedUsersByDepatment(add);
						}
						/* reassign block end */

						IntellectDepartments.TryGetValue(add.Id, out var old);

						IntellectDepartments[add.Id] = add;
						onNeedDynamicEvent(old, add);
					}
					break;
				case "SETUP_DELDEPARTMENT":
					if (IntellectDepartments.TryRemove(message.GetParam("department"), out var removedDep))
						onNeedDynamicEvent(removedDep, null);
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
		/// This is a lazy iterator, so the null check and the lookups run only when the result is
		/// enumerated. Level references without an entry in IntellectLevels are skipped without
		/// error.
		/// </summary>
		internal IEnumerable<Level> GetLevels(User user, bool activeOnly = true)
		{
			if (user == null) yield break;

			foreach (var uLevel in activeOnly ? user.Levels.Where(l => l.Id != ALWAYS && l.Id != NEVER && l.IsActive)
											: user.Levels.Where(l => l.Id != ALWAYS && l.Id != NEVER))
			{
				if (IntellectLevels.TryGetValue(uLevel.Id, out var level))
					yield return level;
			}
		}

		/// <summary>
		/// Flattens the access points of each resolved level in the user's level order. An access
		/// point shared by two levels is returned twice.
		/// </summary>
		internal IEnumerable<Level.AccessPoint> GetAccessPoints(User user, bool activeOnly = true)
		{
			if (user == null) yield break;

			foreach (var uLevel in activeOnly ? user.Levels.Where(l => l.Id != ALWAYS && l.Id != NEVER && l.IsActive)
											: user.Levels.Where(l => l.Id != ALWAYS && l.Id != NEVER))
			{
				if (IntellectLevels.TryGetValue(uLevel.Id, out var level))
				{
					foreach (var ap in level.AccessPoints)
						yield return ap;
				}
			}
		}

		/// <summary>
		/// TryParseExact tries every pattern here, and the null provider means the current culture.
		/// A value with dots and a two-digit year matches only dd.MM.yy, and a time part is
		/// accepted only with dashes and a four-digit year.
		/// </summary>
		private readonly string[] _dtFormats = { "dd-MM-yyyy", "dd-MM-yy", "dd-MM-yyyy HH:mm:ss", "dd.MM.yyyy", "dd.MM.yy" };
		private SprParser()
		{
			_usersBulkMode = BulkModes.Single;
		}

		internal static void Init(Dictionary<int, string> extUserParamsForFullCfg = null,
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
			// Without an explicit list, the dynamic parser uses a copy of the full-config
			// parameter names taken at this moment.
			_instance._extUserParamsForDynamic = extUserParamsForDynamic ?? _instance._extUserParamsForFullCfg.Values.ToList();

			_instance._extTimeZoneParams = new Dictionary<int, string>();
			_instance._extLevelParams = new Dictionary<int, string>();

			// Reader types stay null until InitReaderTypes is called, and both level parsers
			// receive that null.
			_instance._readerTypes = null;
		}

		internal static void InitUsersBulkMode(BulkModes mode)
			=> _instance._usersBulkMode = mode;

		/// <summary>
		/// A null array makes ToList throw an ArgumentNullException.
		/// </summary>
		internal static void InitReaderTypes(params string[] types)
			=> _instance._readerTypes = types.ToList();


		internal static void InitTimeZoneExParams(Dictionary<int, string> extTimeZoneParams)
			=> _instance._extTimeZoneParams = extTimeZoneParams ?? new Dictionary<int, string>();

		internal static void InitAccessLevelExParams(Dictionary<int, string> extLevelParams)
			=> _instance._extLevelParams = extLevelParams ?? new Dictionary<int, string>();

		internal static void InitCardTransform(CardTransformFunc transformFunc)
			=> _instance._cardTransformFunc = transformFunc ?? throw new ArgumentNullException("Delegate transformFunc cann`t be null");

		internal static void InitUserPostParseFunc(UserPostParseFunc postParseFunc)
			=> _instance._userPostParseFunc = postParseFunc ?? throw new ArgumentNullException("Delegate postParseFunc cann`t be null");


		internal static SprParser Get() => _instance;

		/// <summary>
		/// Every cache except CustomIdentifiers is cleared and then rebuilt, in this order: time
		/// zones, levels, departments, persons, then holidays. Each parser returns early on a null
		/// or empty string, so a missing section leaves that cache empty.
		/// </summary>
		internal void ParseSPRConfig(ITV.Misc.Msg fullMessage,
			string timeZonesParamName = "time_zones",
			string levelsParamName = "access_levels",
			string usersParamName = "accounts",
			string departmentsParamName = "departments",
			string holidaysParamName = "holidays")
		{
			if (fullMessage.ContainsParam(usersParamName))
				UserDataInfo = FixedParamsDataInfo.GetInfoFromMessage(fullMessage, usersParamName);
			if (fullMessage.ContainsParam(departmentsParamName))
				DepartmentDataInfo = FixedParamsDataInfo.GetInfoFromMessage(fullMessage, departmentsParamName);
			if(fullMessage.ContainsParam(timeZonesParamName))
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

			/* for clear memory */

			fullMessage.RemoveParam(timeZonesParamName);
			fullMessage.RemoveParam(levelsParamName);
			fullMessage.RemoveParam(departmentsParamName);
			fullMessage.RemoveParam(usersParamName);
			fullMessage.RemoveParam(holidaysParamName);
			GC.Collect();
		}

		/// <summary>
		/// Clears the identifiers once, then parses each named parameter in turn. Because entries
		/// are added with TryAdd, a later parameter cannot overwrite a key loaded earlier.
		/// </summary>
		internal void ParseCustomIdentifiers(ITV.Misc.Msg fullMessage, params string[] ciiDataParamNames)
		{
			CustomIdentifiers.Clear();
			ciiDataParamNames.ToList().ForEach(pn => parseCustomIdentifiers(fullMessage.GetParam(pn)));
		}

		private void parseTimeZones(string str)
		{
			if (string.IsNullOrEmpty(str)) return;

			// The foreach body runs on the calling thread. Without AsOrdered, the order of the
			// results is not guaranteed, so when two items share a Number, which one TryAdd keeps
			// is not fixed.
			foreach (var item in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
			{
				if (Timezone.TryParse(item, out var timezone))
					IntellectTimeZones.TryAdd(timezone.Number, timezone);
			}
		}

		private void parseLevels(string str)
		{
			if (string.IsNullOrEmpty(str)) return;

			foreach (var item in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
			{
				if (Level.TryParse(item, _readerTypes, out var level))
					IntellectLevels.TryAdd(level.Number, level);
			}
		}

		private void parseDepartments(string str)
		{
			if (string.IsNullOrEmpty(str)) return;

			foreach (var item in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
			{
				if (Department.TryParse(item, out var department))
					IntellectDepartments.TryAdd(department.Id, department);
			}
		}

		/// <summary>
		/// Scans with IndexOf instead of Split, so no array of every record is allocated. For "A",
		/// separator, "B": i=0 finds the separator at 1, takes "A" and sets i=2; the next search
		/// returns -1, so the rest up to length 3 gives "B" and i=4 ends the loop. A trailing
		/// separator yields no empty record, but two adjacent separators pass an empty string to
		/// User.TryParse.
		/// </summary>
		private void parsePersons(string str)
		{
			if (string.IsNullOrEmpty(str))
				return;

			var length = str.Length;
			for (int i = 0; i < length;)
			{
				var separator = str.IndexOf(SeparatorConfig.SEPARATOR1, i);
				if (separator == -1)
				{
					if (i < length) { separator = length; }
					else { return; }
				}
				var substr = str.Substring(i, separator - i);
				i = separator + 1;

				if (User.TryParse(substr, _cardTransformFunc, out var user))
				{
					if (_userPostParseFunc != null)
						_userPostParseFunc(user);

					// TryAdd keeps the first user with a given Id.
					IntellectUsers.TryAdd(user.Id, user);
				}

				substr = null;
			}
		}

		/// <summary>
		/// Reads day0, day1 and so on, stopping at the first missing index, so with day0 and day2
		/// present only day0 is read. A value that fails to parse is skipped without stopping the
		/// loop.
		/// </summary>
		private List<DateTime> parseHolidays(ITV.Misc.Msg sprMessage)
		{
			var holidays_ = new List<DateTime>();
			for (int i = 0; sprMessage.ContainsParam($"day{i}"); i++)
			{
				DateTime date;
				if (DateTime.TryParseExact(sprMessage.GetParam($"day{i}"), _dtFormats, null, DateTimeStyles.None, out date))
					holidays_.Add(date);
			}
			return holidays_;
		}

		/// <summary>
		/// Appends to the existing list, so duplicates are kept and this relies on ParseSPRConfig
		/// having cleared the list first.
		/// </summary>
		private void parseHolidays(string str)
		{
			if (string.IsNullOrEmpty(str)) return;

			DateTime dt;
			foreach (var item in str.Split(SeparatorConfig.SEPARATOR1).AsParallel())
			{
				if (DateTime.TryParseExact(item, _dtFormats, null,
					DateTimeStyles.None, out dt))
					IntellectHolidays.Add(dt);
			}
		}

		/// <summary>
		/// The value must split into exactly two parts, a header and an instance list; any other
		/// count, or a header that fails to parse, loads nothing. Instances that Parse returns as
		/// null are skipped, and for a duplicate key the first added wins.
		/// </summary>
		private void parseCustomIdentifiers(string str)
		{
			if (string.IsNullOrEmpty(str))
				return;

			var splittedCIIDataParamValue = str.Split(SeparatorConfig.CII_PARAM_NAMES_DELIM);
			if (splittedCIIDataParamValue.Length != 2)
			{
				return;
			}

			string addType = null;
			IReadOnlyList<string> addParamNames = null;
			if (!CustomIdentifier.TryParseTypeAndParamNames(
				splittedCIIDataParamValue[0], out addType, out addParamNames))
			{
				return;
			}

			foreach (var item in splittedCIIDataParamValue[1].Split(SeparatorConfig.CII_INSTANCE_DELIM).AsParallel())
			{
				var ci = CustomIdentifier.Parse(addType, addParamNames, item);

				if (ci != null)
				{
					CustomIdentifiers.TryAdd(ci.TypeIDKey, ci);
				}
			}
		}

		/// <summary>
		/// Selects users of this department that have at least one inherited level, and collects
		/// old and new pairs before writing any of them. This lets the Pack mode pass the complete
		/// list in one event. Users without inherited levels are left untouched.
		/// </summary>
		private void changeInheritedUsersByDepatment(Department actual)
		{
			var forChangeList = new List<Tuple<User, User>>();
			foreach (var u in IntellectUsers.Values.Where(u => u.DepId == actual.Id && u.Levels.Any(l => l.Inherited)))
				forChangeList.Add(Tuple.Create(u, u.ChangeInheritedLevels(actual)));

			if (forChangeList.Count > 0)
			{
				forChangeList.ForEach(t => IntellectUsers[t.Item1.Id] = t.Item2);
				switch (_usersBulkMode)
				{
					case BulkModes.Single:
						forChangeList.ForEach(t => onNeedDynamicEvent(t.Item1, t.Item2));
						break;
					case BulkModes.Pack:
						OnUsersLevelsChanged?.Invoke(this, new BulkDynamicArgs<User>(forChangeList));
						break;
				}
			}
		}
	}
}
