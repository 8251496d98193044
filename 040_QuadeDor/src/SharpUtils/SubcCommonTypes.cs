/*
 * Parses access-control configuration records (levels, departments, users and custom identifiers)
 * from either delimited text lines or Msg parameter sets, and decides whether a user may pass a
 * given access point. Extended parameters are mapped by position or by name using layouts held in
 * the SprParser.Get() singleton, which also supplies the lookups for users, levels and time zones.
 * User.CheckAccessState walks the user's levels, resolves each through IntellectLevels and defers
 * to Level.CheckAccessState, which checks time zones through IntellectTimeZones. The values -1
 * ("*", always) and -2 ("-", never) act as sentinels for both level ids and time zones. The
 * event-args classes carry old and new object pairs for change notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using System.Text.RegularExpressions;
using System.Globalization;

namespace SharpUtils
{
	internal sealed class Level
	{
		/// <summary>
		/// Number of fixed leading fields in a text level record; only the level number comes
		/// before the extended fields.
		/// </summary>
		private static readonly int DEFAULT_PARAMS_COUNT = 1;

		internal readonly int Number;
		internal readonly IReadOnlyList<AccessPoint> AccessPoints;
		/// <summary>
		/// Keyed by the extended-parameter names from SprParser's ExtLevelParams, with values taken
		/// from the record.
		/// </summary>
		internal readonly IReadOnlyDictionary<String, String> ExtendedParams;

		private Level(int id, List<AccessPoint> settings, Dictionary<String, String> exParams)
		{
			Number = id;
			AccessPoints = settings;
			ExtendedParams = exParams;
		}

		/// <summary>
		/// One reader entry of a level; TimeZone holds -1 for always, -2 for never, or an id
		/// resolved through IntellectTimeZones.
		/// </summary>
		internal sealed class AccessPoint
		{
			internal readonly String Id;
			internal readonly String Type;
			internal readonly Int32 TimeZone;
			internal readonly Boolean Arm;
			internal readonly Boolean Disarm;
			internal readonly Boolean NotDownload;

			internal AccessPoint(String type, String id, Int32 timeZone, Boolean arm, Boolean disarm, Boolean dnd)
			{
				Id = id;
				Type = type;
				TimeZone = timeZone;
				Arm = arm;
				Disarm = disarm;
				NotDownload = dnd;
			}
		}

		/// <summary>
		/// Maps "-" to -2 and "*" to -1, and otherwise parses an integer, so "7" yields 7; null or
		/// empty input fails, as does non-numeric text, where Int32.TryParse leaves 0.
		/// </summary>
		private static Boolean tryGetTimeZone(String timeZoneStr, out Int32 timeZone)
		{
			if (String.IsNullOrEmpty(timeZoneStr))
			{
				timeZone = -1;
				return false;
			}
			if (timeZoneStr == "-")
			{
				timeZone = -2;
				return true;
			}
			if (timeZoneStr == "*")
			{
				timeZone = -1;
				return true;
			}
			return Int32.TryParse(timeZoneStr, out timeZone);
		}

		/// <summary>
		/// Text layout: level number, then the extended fields (each pair's Key is its offset after
		/// the level number), then six-field access-point groups. A null readerTypes accepts every
		/// reader type.
		/// </summary>
		internal static Boolean TryParse(String levelString, IReadOnlyList<String> readerTypes, out Level destination)
		{
			destination = null;
			var levelSettings = levelString.Split(SeparatorConfig.SEPARATOR2).ToList();
			Int32 levelId;
			if (levelSettings.Count < DEFAULT_PARAMS_COUNT || !Int32.TryParse(levelSettings[0], out levelId))
				return false;
			var extParams = new Dictionary<String, String>();
			var extLevelInfo = SprParser.Get().ExtLevelParams;
			if (extLevelInfo.Count() > 0)
			{
				// Rejects the record when there are too few fields to supply every extended
				// parameter.
				if (levelSettings.Count < extLevelInfo.Count() + DEFAULT_PARAMS_COUNT) return false;
				foreach (var extParam in extLevelInfo)
					extParams.Add(extParam.Value, levelSettings[DEFAULT_PARAMS_COUNT + extParam.Key]);
				// Removes the extended fields so that access-point groups start at index 1; for
				// example, with two extended params, [5, a, b, R, 10, *, 1, 0, 0] becomes [5, R,
				// 10, *, 1, 0, 0], one group.
				levelSettings.RemoveRange(1, extLevelInfo.Count());
			}
			var accessPointsList = new List<AccessPoint>();
			// Each access point takes six consecutive fields: type, id, time zone, arm, disarm and
			// not-download. A trailing group with fewer than six fields rejects the level.
			for (Int32 i = 1; i < levelSettings.Count; i += 6)
			{
				// The group's last field is at i + 5, so it must be a valid index.
				if (i + 5 >= levelSettings.Count) return false;
				Int32 timeZone;
				// An empty or unparsable time zone drops only this group; the rest of the level
				// still parses.
				if (!tryGetTimeZone(levelSettings[i + 2], out timeZone)) continue;
				// Groups whose type is not in readerTypes are skipped without failing the level.
				if (readerTypes == null || readerTypes.Contains(levelSettings[i]))
					accessPointsList.Add(
						new AccessPoint(
							levelSettings[i],
							levelSettings[i + 1],
							timeZone,
							levelSettings[i + 3] == "1",
							levelSettings[i + 4] == "1",
							levelSettings[i + 5] == "1"));
			}
			destination = new Level(levelId, accessPointsList, extParams);
			return true;
		}

		/// <summary>
		/// Reads indexed READER.* parameters from 0 to count - 1; here arm and disarm are set by
		/// "*" and not-download by "1", and an empty time zone means never (-2) rather than
		/// skipping the entry.
		/// </summary>
		internal static Boolean TryParse(Msg sprMessage, IReadOnlyList<String> readerTypes, out Level destination)
		{
			Int32 levelId;
			if (!Int32.TryParse(sprMessage.GetParam("level"), out levelId))
			{
				destination = null;
				return false;
			}

			var accessPointsList = new List<AccessPoint>();
			Int32 apCount = sprMessage.GetParamAsInt32("READER.reader_id.count");
			for (Int32 i = 0; i < apCount; ++i)
			{
				var apType = sprMessage.GetParam(String.Format("READER.reader_type.{0}", i));
				// Entries with a blank reader type are ignored.
				if (String.IsNullOrWhiteSpace(apType)) continue;
				if (readerTypes == null || readerTypes.Contains(apType))
				{
					Int32 timeZone;
					switch (sprMessage.GetParam(String.Format("READER.time_zone.{0}", i)))
					{
						case "":
						case "-":
							timeZone = -2; break;
						case "*":
							timeZone = -1; break;
						default:
							timeZone = sprMessage.GetParamAsInt32(String.Format("READER.time_zone.{0}", i)); break;
					}
					accessPointsList.Add(
						new AccessPoint(
							apType,
							sprMessage.GetParam(String.Format("READER.reader_id.{0}", i)),
							timeZone,
							sprMessage.GetParam(String.Format("READER.arm.{0}", i)) == "*",
							sprMessage.GetParam(String.Format("READER.disarm.{0}", i)) == "*",
							sprMessage.GetParam(String.Format("READER.not_download_cards.{0}", i)) == "1"));
				}
			}

			destination = new Level(
				levelId,
				accessPointsList,
				SprParser.Get().ExtLevelParams.ToDictionary(k => { return k.Value; }, v => { return sprMessage.GetParam(v.Value); }));
			return true;
		}

		/// <summary>
		/// Checks run in this order: an inactive temporary level, then membership of the access
		/// point, then the sentinel time zones, then a live lookup. A numeric zone grants access
		/// only when it is known and currently active.
		/// </summary>
		internal AccessState CheckAccessState(String accessPointId, String accessPointType, User.LevelInfo info)
		{
			if (!info.IsActive) return AccessState.NotActive;
			var ap = AccessPoints.FirstOrDefault(ap1 => { return ap1.Id == accessPointId && ap1.Type == accessPointType; });
			if (ap == null) return AccessState.WrongAccessPoint;
			switch (ap.TimeZone)
			{
				case -2: return AccessState.NeverLevel;
				case -1: return AccessState.AccessAllowed;
			}
			Timezone zone;
			if (SprParser.Get().IntellectTimeZones.TryGetValue(ap.TimeZone, out zone) && zone.IsActive)
				return AccessState.AccessAllowed;
			return AccessState.WrongTimezone;
		}
	}

	internal sealed class Department
	{
		/// <summary>
		/// Fixed fields before the extended ones: id, name, type, owner id and level list.
		/// </summary>
		private static readonly int DEFAULT_PARAMS_COUNT = 5;

		internal readonly Int32 Type;
		internal readonly String Id;
		internal readonly String Name;
		internal readonly String OwnerId;
		internal readonly IReadOnlyList<Int32> LevelList;
		internal readonly IReadOnlyDictionary<String, String> ExtendedParams;

		private Department(String id, String name, Int32 type, String ownerId, List<Int32> levelsList, Dictionary<String, String> extendedParams)
		{
			Id = id;
			Name = name;
			Type = type;
			OwnerId = ownerId;
			LevelList = levelsList;
			ExtendedParams = extendedParams;
		}

		/// <summary>
		/// A non-numeric type falls back to 0, and an empty level list becomes [-2] (never).
		/// Extended fields start at index 5 and are addressed by Key.
		/// </summary>
		internal static Boolean TryParse(String depString, out Department destination)
		{
			destination = null;
			var depSettings = depString.Split(SeparatorConfig.SEPARATOR2);
			if (depSettings.Length < DEFAULT_PARAMS_COUNT || String.IsNullOrEmpty(depSettings[0]))
				return false;
			Int32 depType;
			if (!Int32.TryParse(depSettings[2], out depType))
				depType = 0;
			var levels = User.ParseLevelsList(depSettings[4]);
			if (levels.Count == 0)
				levels.Add(-2);
			var extParams = new Dictionary<String, String>();
			// The field count is checked only after the levels have been parsed; too few fields
			// for the extended params rejects the record.
			if (depSettings.Length < DEFAULT_PARAMS_COUNT + SprParser.Get().ExtDepParams.Count())
				return false;
			foreach (var kvp in SprParser.Get().ExtDepParams)
				extParams[kvp.Value] = depSettings[DEFAULT_PARAMS_COUNT + kvp.Key];
			destination = new Department(depSettings[0], depSettings[1], depType, depSettings[3], levels, extParams);
			return true;
		}

		/// <summary>
		/// Id and name are required. Unlike the text path, an empty level_id leaves LevelList empty
		/// rather than substituting -2.
		/// </summary>
		internal static Boolean TryParse(Msg message, out Department destination)
		{
			String id = message.GetParam("department"),
						 name = message.GetParam("name");
			if (String.IsNullOrEmpty(id) || String.IsNullOrEmpty(name))
			{
				destination = null;
				return false;
			}
			Int32 type;
			if (!Int32.TryParse(message.GetParam("type"), out type))
				type = 0;
			var extParams = new Dictionary<String, String>();
			foreach (var kvp in SprParser.Get().ExtDepParams)
				extParams[kvp.Value] = message.GetParam(kvp.Value);
			destination = new Department(
				id,
				name,
				type,
				message.GetParam("owner_id"),
				User.ParseLevelsList(message.GetParam("level_id")),
				extParams);
			return true;
		}
	}

	internal sealed class User
	{
		internal readonly Boolean IsApb;
		internal readonly String Id;
		internal readonly String Name;
		/// <summary>
		/// Unlike the other fields, this one is not readonly; it holds the area compared with
		/// apbAreaID in CheckAccessState.
		/// </summary>
		internal String AreaID;
		internal readonly String DepId;
		internal readonly Boolean IsBlocked;
		internal readonly String PinCode;
		internal readonly DateTime? Begin;
		internal readonly DateTime? Expired;
		internal readonly IReadOnlyList<Card> Cards;
		internal readonly IReadOnlyList<LevelInfo> Levels;
		internal readonly IDictionary<String, String> ExtendedParams;

		private User(
			String id,
			String name,
			String depId,
			Boolean isBlocked,
			String pinCode,
			Boolean isApb,
			String areaID,
			DateTime? begin,
			DateTime? expired,
			IReadOnlyList<Card> cards,
			IReadOnlyList<LevelInfo> levels,
			IDictionary<String, String> extendedParams)
		{
			Id = id;
			Name = name;
			DepId = depId;
			IsBlocked = isBlocked;
			PinCode = pinCode;
			IsApb = isApb;
			AreaID = areaID;
			Begin = begin;
			Expired = expired;
			Cards = cards;
			Levels = levels;
			ExtendedParams = extendedParams;
			// Computed once when the user is built: true when any level entry is the -1 always
			// sentinel.
			IsAlwaysLevel = levels.Any(l => l.Id == -1);
		}
		internal Boolean IsAlwaysLevel { get; private set; }
		/// <summary>
		/// Never means no always entry and no active positive level; -2 entries and expired
		/// temporary levels add nothing.
		/// </summary>
		internal Boolean IsNeverLevel { get { return !IsAlwaysLevel && !ActiveLevelIds.Any(); } }

		/// <summary>
		/// Cards compare by value, on both Code and Facility.
		/// </summary>
		internal class Card
		{
			internal readonly String Code;
			internal readonly String Facility;

			internal Card(String code, String facility)
			{
				Code = code;
				Facility = facility;
			}

			#region Equals

			public override Boolean Equals(object obj)
			{
				if (ReferenceEquals(this, obj))
					return true;
				var otherCard = obj as Card;
				if (otherCard == null)
					return false;
				return Code == otherCard.Code && Facility == otherCard.Facility;
			}
			public override Int32 GetHashCode()
			{
				return Code.GetHashCode() * 29 ^ Facility.GetHashCode();
			}
			/// <summary>
			/// Two nulls are equal; a null left side against a non-null right side is unequal;
			/// otherwise Equals decides.
			/// </summary>
			public static Boolean operator ==(Card first, Card second)
			{
				if (ReferenceEquals(first, second))
					return true;
				if (ReferenceEquals(first, null))
					return false;
				return first.Equals(second);
			}
			public static Boolean operator !=(Card first, Card second)
			{
				if (ReferenceEquals(first, second))
					return false;
				if (ReferenceEquals(first, null))
					return true;
				return !first.Equals(second);
			}

			#endregion
		}

		/// <summary>
		/// A level assignment that is either inherited from the department or the user's own,
		/// optionally limited to a time window.
		/// </summary>
		internal class LevelInfo
		{
			internal readonly Int32 Id;
			internal readonly Boolean Inherited;
			internal readonly DateTime? Begin;
			internal readonly DateTime? End;

			internal Boolean Temporary { get { return !Inherited && Begin.HasValue && End.HasValue; } }
			/// <summary>
			/// A non-temporary entry is always active; a temporary one is active only within its
			/// window, inclusive at both ends, using local time.
			/// </summary>
			internal Boolean IsActive { get { return !Temporary || (DateTime.Now >= Begin.Value && DateTime.Now <= End.Value); } }

			internal LevelInfo(Int32 id, Boolean inherited)
			{
				Id = id;
				Inherited = inherited;
				Begin = null;
				End = null;
			}

			internal LevelInfo(Int32 id, DateTime begin, DateTime end)
			{
				Id = id;
				Inherited = false;
				Begin = begin;
				End = end;
			}
		}

		/// <summary>
		/// Matches entries of the form level_begin*end, with dates as two-digit day-month-year and
		/// a time, optionally followed by a comma.
		/// </summary>
		private static readonly Regex _levelTimesRegex =
			new Regex("((?<level>\\d+)_(?<begin>\\d{2}(-\\d{2}){2} \\d{1,2}(:\\d{2}){2})\\*(?<end>\\d{2}(-\\d{2}){2} \\d{1,2}(:\\d{2}){2})[,]??)");

		/// <summary>
		/// Splits on commas, mapping "-" to -2 and "*" to -1 and keeping integers; empty and
		/// non-numeric parts are dropped, so "3,,*,x" gives [3, -1].
		/// </summary>
		internal static List<Int32> ParseLevelsList(String levelsString)
		{
			var levels = new List<Int32>();
			var splitted = levelsString.Split(',');
			foreach (var l in splitted)
			{
				if (String.IsNullOrEmpty(l)) continue;
				if (l == "-")
				{
					levels.Add(-2);
					continue;
				}
				if (l == "*")
				{
					levels.Add(-1);
					continue;
				}
				Int32 level;
				if (Int32.TryParse(l, out level))
					levels.Add(level);
			}
			return levels;
		}

		/// <summary>
		/// An entry is kept only when the level is positive, both dates parse exactly and begin is
		/// strictly before end; a later entry for the same level overwrites an earlier one. A null
		/// format provider means the current culture.
		/// </summary>
		private static IReadOnlyDictionary<Int32, Tuple<DateTime, DateTime>> parseLevelsTimes(String levelsTimesString)
		{
			var lTimes = new Dictionary<int, Tuple<DateTime, DateTime>>();
			var matches = _levelTimesRegex.Matches(levelsTimesString);
			foreach (Match ltm in matches)
			{
				int level;
				DateTime begin, expired;
				if (Int32.TryParse(ltm.Groups["level"].Value, out level) && level > 0
					&& DateTime.TryParseExact(
							  ltm.Groups["begin"].Value,
							  "dd-MM-yy H:mm:ss",
							  null,
							  DateTimeStyles.None,
							  out begin)
					&& DateTime.TryParseExact(
							 ltm.Groups["end"].Value,
							 "dd-MM-yy H:mm:ss",
							 null,
							 DateTimeStyles.None,
							 out expired)
					&& begin < expired)
				{
					lTimes[level] = Tuple.Create(begin, expired);
				}
			}
			return lTimes;
		}

		/// <summary>
		/// Pairs space-separated cards and facilities by position, ignoring extras on the longer
		/// list, so "A B C" with "1 2" gives (A,1) and (B,2). The transform may replace a card, or
		/// drop it by returning null.
		/// </summary>
		private static List<Card> getCardList(String cardString, String facilityString, SprParser.CardTransformFunc transformFunc)
		{
			var list = new List<Card>();
			var cards = cardString.Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			var facilities = facilityString.Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			for (Int32 i = 0; cards.Length > i && facilities.Length > i; i++)
			{
				Card card = new Card(cards[i], facilities[i]);
				if (transformFunc != null)
					card = transformFunc(card);
				// Cards left with an empty code or facility after the transform are discarded.
				if (card != null && !String.IsNullOrEmpty(card.Facility) && !String.IsNullOrEmpty(card.Code))
					list.Add(card);
			}
			return list;
		}

		/// <summary>
		/// Department levels are inherited when the user's own list is empty or starts with a comma
		/// (so ",5" inherits and then adds 5). A never entry or an empty department list yields a
		/// single inherited -2; otherwise an always entry yields a single inherited -1, and failing
		/// both each department level is inherited.
		/// </summary>
		private static List<LevelInfo> parseLevelsInfo(
			String userLevelsString,
			String levelsTimesString,
			String depLevelsString)
		{
			var levelsInfo = new List<LevelInfo>();
			if (String.IsNullOrEmpty(userLevelsString) || userLevelsString.StartsWith(","))
			{
				var depLevels = ParseLevelsList(depLevelsString);
				if (depLevels.Count == 0 || depLevels.Contains(-2))
					levelsInfo.Add(new LevelInfo(-2, true));
				else if (depLevels.Contains(-1))
					levelsInfo.Add(new LevelInfo(-1, true));
				else
					levelsInfo.AddRange(depLevels.Select(l => { return new LevelInfo(l, true); }));
			}
			var timesLevels = parseLevelsTimes(levelsTimesString);
			var levels = ParseLevelsList(userLevelsString);
			foreach (var l in levels)
			{
				Tuple<DateTime, DateTime> lTime;
				// Own levels that have a valid time window become temporary; the others are
				// permanent.
				levelsInfo.Add(timesLevels.TryGetValue(l, out lTime) ? new LevelInfo(l, lTime.Item1, lTime.Item2) : new LevelInfo(l, false));
			}
			if (levelsInfo.Count == 0)
				levelsInfo.Add(new LevelInfo(-2, false));
			return levelsInfo;
		}

		/// <summary>
		/// The field count must equal fixed plus extended exactly. Fixed positions are: 0 id, 1
		/// name, 2 facilities, 3 cards, 4 pin, 5 expiry, 6 begin, 7 apb, 8 blocked, 9 levels, 10
		/// area, 11 level times, 12 department id and 13 department levels.
		/// </summary>
		internal static Boolean TryParse(String data, SprParser.CardTransformFunc transformFunc, out User destination)
		{
			var userSettings = data.Split(SeparatorConfig.SEPARATOR2);
			var info = SprParser.Get().UserDataInfo;
			if (userSettings.Length != info.FixedParamsCount + info.ExParamsCount)
			{
				destination = null;
				return false;
			}
			var userID = userSettings[0];
			var userName = userSettings[1];
			var depID = userSettings[12];
			if (String.IsNullOrEmpty(userID) || String.IsNullOrEmpty(userName) || String.IsNullOrEmpty(depID))
			{
				destination = null;
				return false;
			}
			var userExtParams = new Dictionary<String, String>();
			foreach (var exParam in SprParser.Get().ExtUserParamsForFullCfg)
			{
				var paramValue = userSettings[info.FixedParamsCount + exParam.Key];
				// The guid parameter is lower-cased so that later comparisons do not depend on
				// case.
				if (exParam.Value == "guid")
					paramValue = paramValue.ToLower();
				userExtParams.Add(exParam.Value, paramValue);
			}
			// Names known only for dynamic updates get empty entries; Except removes names already
			// filled here and also removes duplicates, so Add does not collide.
			SprParser.Get().ExtUserParamsForDynamic
				.Except(SprParser.Get().ExtUserParamsForFullCfg.Select(ex => { return ex.Value; }))
				.ToList()
				.ForEach(exp => { userExtParams.Add(exp, String.Empty); });
			DateTime? uBegin = null, uExpired = null;
			// Dates are accepted with or without a time; an unparsable value leaves Begin or
			// Expired null.
			var formats = new String[] { "dd.MM.yyyy H:mm:ss", "dd.MM.yyyy" };
			DateTime dt;
			if (DateTime.TryParseExact(userSettings[5], formats, null, DateTimeStyles.None, out dt))
				uExpired = dt;
			if (DateTime.TryParseExact(userSettings[6], formats, null, DateTimeStyles.None, out dt))
				uBegin = dt;
			destination = new User(
				userID,
				userName,
				depID,
				userSettings[8] == "1" /*IsBlocked*/,
				userSettings[4] /*PinCode*/,
				userSettings[7] == "1" /*IsApb*/,
				userSettings[10] /*AreaID*/,
				uBegin,
				uExpired,
				getCardList(userSettings[3], userSettings[2], transformFunc),
				parseLevelsInfo(userSettings[9] /*LevelsString*/, userSettings[11] /*LevelsTimesString*/, userSettings[13] /*DepLevelsString*/),
				userExtParams);
			return true;
		}

		/// <summary>
		/// The message path reads the extended parameters under the caller-supplied names, and
		/// treats the lock and apb flags as integers equal to 1.
		/// </summary>
		internal static Boolean TryParse(ref Msg message, SprParser.CardTransformFunc transformFunc, IReadOnlyList<String> extParams, out User destination)
		{
			String userID = message.GetParam("person_id"),
						 userName = message.GetParam("name"),
						 depID = message.GetParam("parent_id");
			if (String.IsNullOrEmpty(userID) || String.IsNullOrEmpty(userName) || String.IsNullOrEmpty(depID))
			{
				destination = null;
				return false;
			}
			var userExtParams = new Dictionary<String, String>();
			foreach (var ex in extParams)
				userExtParams[ex] = message.GetParam(ex);
			DateTime? uBegin = null, uExpired = null;
			var formats = new String[] { "dd.MM.yyyy H:mm:ss", "dd.MM.yyyy" };
			DateTime dt;
			if (DateTime.TryParseExact(message.GetParam("expired"), formats, null, DateTimeStyles.None, out dt))
				uExpired = dt;
			if (DateTime.TryParseExact(message.GetParam("begin"), formats, null, DateTimeStyles.None, out dt))
				uBegin = dt;
			destination = new User(
				userID,
				userName,
				depID,
				message.GetParamAsInt32("is_locked") == 1 /*IsBlocked*/,
				message.GetParam("pin") /*PinCode*/,
				message.GetParamAsInt32("is_apb") == 1 /*IsApb*/,
				message.GetParam("area_id") /*AreaID*/,
				uBegin,
				uExpired,
				getCardList(message.GetParam("card"), message.GetParam("facility_code"), transformFunc),
				parseLevelsInfo(message.GetParam("level_id") /*LevelsString*/, message.GetParam("levels_times") /*LevelsTimesString*/, message.GetParam("depatment_levels")),
				userExtParams);
			return true;
		}

		/// <summary>
		/// Replaces the inherited entries with the department's current levels, placed first and
		/// followed by the own levels in their original order. It returns a new User with the same
		/// other fields, and throws when no entry is inherited.
		/// </summary>
		internal User ChangeInheritedLevels(Department actualDepartment)
		{
			if (!Levels.Any(l => l.Inherited))
				throw new InvalidOperationException("Change inherited levels without inheritance");
			var levels = Levels.Where(l => !l.Inherited).ToList();
			levels.InsertRange(0, actualDepartment.LevelList.Select(l => { return new LevelInfo(l, true); }));
			return new User(
				Id, Name, DepId, IsBlocked, PinCode, IsApb, AreaID, Begin,
				Expired, Cards, levels, ExtendedParams);
		}

		#region GetUser

		internal static User GetUserByCard(Card card)
		{
			return card == null ? null : GetUserByCard(card.Facility, card.Code);
		}

		/// <summary>
		/// Two blank arguments return null. A null facility matches on code alone, while an empty
		/// facility must match exactly; the first match in the dictionary's enumeration order wins.
		/// </summary>
		internal static User GetUserByCard(String facility, String code)
		{
			if (String.IsNullOrWhiteSpace(facility) && String.IsNullOrWhiteSpace(code))
				return null;
			return SprParser.Get().IntellectUsers.Values.FirstOrDefault(
				user =>
				{
					return user.Cards != null && user.Cards.Any(card => { return facility == null ? card.Code == code : card.Facility == facility && card.Code == code; });
				});
		}

		/// <summary>
		/// Returns the first user whose pin equals the given one, or null for a blank pin.
		/// </summary>
		internal static User GetUserByPinCode(String pinCode)
		{
			if (String.IsNullOrWhiteSpace(pinCode))
				return null;
			return SprParser.Get().IntellectUsers.Values.FirstOrDefault(user => { return user.PinCode == pinCode; });
		}

		#endregion GetUser

		/// <summary>
		/// Checks run in order: a blank access point, the block flag, optional dates, then the
		/// levels. Finer results from Level.CheckAccessState are collapsed, so anything short of
		/// AccessAllowed leaves the result at WrongLevel.
		/// </summary>
		internal AccessState CheckAccessState(
			String accessPointId,
			String accessPointType,
			Boolean checkBlock = true,
			Boolean checkDates = false,
			String apbAreaID = "")
		{
			if (String.IsNullOrWhiteSpace(accessPointId) || String.IsNullOrWhiteSpace(accessPointType))
				return AccessState.WrongAccessPoint;

			if (checkBlock && IsBlocked)
				return AccessState.UserBlocked;

			if (checkDates)
			{
				var now = DateTime.Now;
				// With Begin null the lifted comparison is false, so a missing start date imposes
				// no limit; an expiry of DateTime.MinValue counts as no expiry.
				if (now < Begin)
					return AccessState.DateHasNotCome;
				if (Expired.HasValue && Expired != DateTime.MinValue && now > Expired)
					return AccessState.CardExpired;
			}

			var result = AccessState.WrongLevel;
			foreach (var lInfo in Levels)
			{
				switch (lInfo.Id)
				{
					case (-2): // Never
						continue;
					case (-1): // Always
						result = AccessState.AccessAllowed;
						break;
					default:
						Level level;
						// Level ids missing from IntellectLevels are skipped silently.
						if (SprParser.Get().IntellectLevels.TryGetValue(lInfo.Id, out level))
						{
							if (level.AccessPoints.Any(ap => { return ap.Id == accessPointId && ap.Type == accessPointType; })
								&& level.CheckAccessState(accessPointId, accessPointType, lInfo) == AccessState.AccessAllowed)
								result = AccessState.AccessAllowed;
						}
						break;
				}
				// The loop stops at the first level that grants access.
				if (result == AccessState.AccessAllowed) break;
			}
			// Antipassback overrides only a granted result; for example, an apb user with AreaID
			// "2" asking to enter area "2" is refused.
			if (result == AccessState.AccessAllowed && IsApb && !String.IsNullOrWhiteSpace(apbAreaID) && AreaID == apbAreaID)
				return AccessState.Antipassback;
			return result;
		}

		/// <summary>
		/// Only positive ids are returned, so sentinels and inactive temporary levels are excluded;
		/// the sequence is evaluated lazily on each enumeration.
		/// </summary>
		internal IEnumerable<Int32> ActiveLevelIds
		{
			get
			{
				return Levels.Where(l => l.Id > 0 && l.IsActive).Select(l => l.Id);
			}
		}
	}

	internal sealed class CustomIdentifier
	{
		internal readonly String Type;
		internal readonly String Id;
		internal readonly String Name;
		internal readonly String UserId;
		internal readonly IReadOnlyDictionary<String, String> ExtendedParams;

		private CustomIdentifier(String coreType, String coreId, String userId, String name, Dictionary<String, String> extendedParams)
		{
			Type = coreType;
			Id = coreId;
			UserId = userId;
			Name = name;
			ExtendedParams = extendedParams;
		}

		/// <summary>
		/// Formats Type and then Id with SprParser.CII_TYPE_ID_FMT.
		/// </summary>
		internal String TypeIDKey { get { return String.Format(SprParser.CII_TYPE_ID_FMT, Type, Id); } }

		/// <summary>
		/// The input must split by CII_TYPE_DELIM into exactly two parts, a type and a list of
		/// parameter names; the names must be non-blank and unique.
		/// </summary>
		internal static Boolean TryParseTypeAndParamNames(String data, out String ciiType, out IReadOnlyList<String> paramNames)
		{
			ciiType = String.Empty;
			paramNames = null;
			if (String.IsNullOrWhiteSpace(data))
				return false;
			var temp = data.Split(SeparatorConfig.CII_TYPE_DELIM);
			if (temp.Length != 2)
				return false;
			ciiType = temp.First();
			if (String.IsNullOrWhiteSpace(ciiType))
				return false;
			paramNames = temp[1].Split(SeparatorConfig.CII_PARAM_NAME_DELIM).ToList();
			if (paramNames.Any(p => String.IsNullOrWhiteSpace(p)) || paramNames.Distinct().Count() != paramNames.Count)
				return false;
			return true;
		}

		/// <summary>
		/// The fixed leading fields are the id, the user id and the name, in that order.
		/// </summary>
		private static readonly Int32 DEFAULT_PARAMS_COUNT = 3;

		internal static CustomIdentifier Parse(String coreType, IReadOnlyList<String> paramNames, String data)
		{
			var settings = data.Split(SeparatorConfig.CII_PARAM_DELIM);
			// The field count must match exactly, and none of the three fixed fields may be blank.
			if (settings.Length != paramNames.Count() + DEFAULT_PARAMS_COUNT || settings.Take(3).Any(s => String.IsNullOrWhiteSpace(s)))
				return null;
			return new CustomIdentifier(
				coreType,
				settings[0],
				settings[1],
				settings[2],
				Enumerable.Range(0, paramNames.Count).ToDictionary(k => { return paramNames[k]; }, v => { return settings[v + DEFAULT_PARAMS_COUNT]; }));
		}

		/// <summary>
		/// All four identity parameters are required. ToDictionary throws on repeated names, and
		/// the names from TryParseTypeAndParamNames are unique.
		/// </summary>
		internal static CustomIdentifier Parse(Msg message, IReadOnlyList<String> paramNames)
		{
			String coreType = message.GetParam("objtype"),
						 coreId = message.GetParam("objid"),
						 name = message.GetParam("objname"),
						 userId = message.GetParam("parent_id");
			if (String.IsNullOrWhiteSpace(coreType) || String.IsNullOrWhiteSpace(coreId) || String.IsNullOrWhiteSpace(name) || String.IsNullOrWhiteSpace(userId))
				return null;
			return new CustomIdentifier(
				coreType,
				coreId,
				userId,
				name,
				paramNames.ToDictionary(k => { return k; }, v => { return message.GetParam(v); }));
		}
	}

	/// <summary>
	/// Carries a user together with the area id it held before the change.
	/// </summary>
	internal sealed class ChangeAreaIDArgs : EventArgs
	{
		internal readonly User SourceUser;
		internal readonly String OldAreaId;
		internal ChangeAreaIDArgs(User user, String oldAreaID)
		{
			SourceUser = user;
			OldAreaId = oldAreaID;
		}
	}

	/// <summary>
	/// Holds the previous and the new version of an object; the constructor takes the old value
	/// first.
	/// </summary>
	internal class DynamicArgs<T> : EventArgs
	{
		internal readonly T ObjNew;
		internal readonly T ObjOld;
		internal DynamicArgs(T objOld, T objNew)
		{
			ObjOld = objOld;
			ObjNew = objNew;
		}
	}

	/// <summary>
	/// Holds several changes at once as (old, new) tuples.
	/// </summary>
	internal class BulkDynamicArgs<T> : EventArgs
	{
		internal readonly IReadOnlyList<Tuple<T, T>> OldToNewList;
		internal BulkDynamicArgs(IReadOnlyList<Tuple<T, T>> oldToNewList)
		{
			OldToNewList = oldToNewList;
		}

	}
}
