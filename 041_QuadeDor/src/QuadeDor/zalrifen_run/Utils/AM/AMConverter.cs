/*
 * Turns Intellect-side records (time zones, holiday lists, access levels, lock/unlock zones and
 * users with their cards, PIN, QR code, fingerprints and faces) into BS2Net device structures.
 * Access levels, zones and users name other items by Intellect id, and those ids are turned into
 * device ids through ISupremaAssociationStorage; an item with no association is dropped, so
 * referenced time zones and access levels must be associated before the items that use them are
 * converted. Device structures have fixed-size arrays, which are filled through a running counter
 * and cut off silently once full. Bad biometric data usually yields an empty list, while a failed
 * QR write throws and an unreadable photo raises Notice.
 */
using BS2Net;
using BS2NetEx;
using CSharpRunUtils.AssociationStorage;
using ITV;
using QuadeDor.zalrifen_run.IntellectObjects;
using QuadeDor.zalrifen_run.Properties;
using QuadeDor.zalrifen_run.Utils.AssociationStorage;
using QuadeDor.zalrifen_run.Utils.Error;
using SharpUtils;
using SupremaAmExtension.Fingerprints.Intellect;
using SupremaAmExtension.Faces.Intellect;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace QuadeDor.zalrifen_run.Utils.AM
{
	/// <summary>
	/// Stateless apart from the Notice event; every method builds and returns a new device
	/// structure.
	/// </summary>
	internal static class AMConverter
	{
		/// <summary>
		/// Schedule id 1 means "always" and 0 means "never"; access levels and access groups reuse
		/// these same two values.
		/// </summary>
		const uint SCHEDULE_ALWAYS = 1;
		const uint SCHEDULE_NEVER = SCHEDULE_ALWAYS - 1;

		const uint ACCESS_LEVEL_ALWAYS = SCHEDULE_ALWAYS;
		const uint ACCESS_LEVEL_NEVER = SCHEDULE_NEVER;

		const uint ACCESS_GROUP_ALWAYS = ACCESS_LEVEL_ALWAYS;
		const uint ACCESS_GROUP_NEVER = ACCESS_LEVEL_NEVER;

		/// <summary>
		/// Upper bound on fingerprints kept by convertFingerprints; later entries are ignored.
		/// </summary>
		const int MAX_FINGERPRINTS = 10;

		/// <summary>
		/// Raised only by ConvertFaceExs when a user's photo cannot be read, with a null sender.
		/// </summary>
		internal static event EventHandler<NoticeEventArgs> Notice;

		/// <summary>
		/// Picks daily (shift) mode when the first shift interval has a positive period and there
		/// are no weekly intervals; otherwise it fills a weekly schedule plus one holiday schedule.
		/// </summary>
		public static BS2NetSchedule ConvertTimeZone(uint id, string name, Timezone timeZone)
		{
			var schedule = new BS2NetSchedule();

			schedule.Id = id;
			schedule.Name = name;

			// Only the first shift interval's period is used to choose the mode and the cycle
			// length.
			int period = (timeZone.ShiftworkIntervals.Count > 0) ? timeZone.ShiftworkIntervals[0].Period : 0;

			if (period > 0 && (timeZone.Intervals.Count == 0))
			{
				schedule.IsDaily = true;

				// If the cycle is longer than the device's day array can hold, the schedule is
				// returned marked daily but with no days or periods filled.
				if (period > schedule.Daily.Schedule.Count)
				{
					return schedule;
				}

				schedule.Daily.NumDays = (byte)period;
				// The sequence cannot be empty here, because the first interval has a positive
				// period, so Min does not throw.
				schedule.Daily.StartDate = (from i in timeZone.ShiftworkIntervals where i.Period > 0 select i.StartDate).Min();

				// Only intervals with the same period as the first one are placed; the day slot is
				// the whole-day distance from the earliest start, so an interval starting three
				// days after it goes into slot 3.
				foreach (var shiftInterval in timeZone.ShiftworkIntervals.Where(i => i.Period == period))
				{
					var day = (shiftInterval.StartDate - schedule.Daily.StartDate).Days;
					// Intervals that fall past the end of the device's day array are skipped.
					if (day >= schedule.Daily.Schedule.Count)
					{
						continue;
					}

					var daySchedule = schedule.Daily.Schedule[day];
					// Once a day's period slots are full, further intervals for that day are
					// dropped.
					if (daySchedule.NumPeriods >= daySchedule.Periods.Count)
					{
						continue;
					}

					daySchedule.Periods[daySchedule.NumPeriods].StartTime = convertTime(shiftInterval.BeginDateTime);
					daySchedule.Periods[daySchedule.NumPeriods].EndTime = convertTime(shiftInterval.EndDateTime);
					++daySchedule.NumPeriods;
				}
			}
			else
			{
				schedule.IsDaily = false;

				// The device's weekly array starts on Sunday (slot 0) with Monday in slot 1; the
				// Intellect Weekdays values act as bit masks in convertInterval.
				convertInterval(timeZone.Intervals, (int)Weekdays.Mon, schedule.Weekly.Schedule[1]);
				convertInterval(timeZone.Intervals, (int)Weekdays.Tues, schedule.Weekly.Schedule[2]);
				convertInterval(timeZone.Intervals, (int)Weekdays.Wed, schedule.Weekly.Schedule[3]);
				convertInterval(timeZone.Intervals, (int)Weekdays.Thurs, schedule.Weekly.Schedule[4]);
				convertInterval(timeZone.Intervals, (int)Weekdays.Fri, schedule.Weekly.Schedule[5]);
				convertInterval(timeZone.Intervals, (int)Weekdays.Sat, schedule.Weekly.Schedule[6]);
				convertInterval(timeZone.Intervals, (int)Weekdays.Sun, schedule.Weekly.Schedule[0]);

				// convert holiday schedules

				var holidaySchedule = schedule.HolidaySchedules[0];
				
				// Holiday intervals use the same mask test, with the Holiday bit, and go into the
				// first holiday schedule slot.
				convertInterval(timeZone.Intervals, (int)Weekdays.Holiday, holidaySchedule.Schedule);
				
				// The holiday schedule is given id 1 and counted only when at least one holiday
				// period exists; otherwise the count stays as created.
				if (holidaySchedule.Schedule.NumPeriods > 0)
				{
					holidaySchedule.Id = 1;
					schedule.NumHolidayShedules = 1;
				}
			}

			return schedule;
		}

		/// <summary>
		/// Gives minutes since midnight with seconds dropped, e.g. 13:45 becomes 13*60+45 = 825;
		/// the range 0..1439 fits in a short.
		/// </summary>
		private static short convertTime(DateTime time)
		{
			return (short)(time.Hour * 60 + time.Minute);
		}

		/// <summary>
		/// Resets the day's period count, then appends every interval whose Day mask contains all
		/// bits of intellectDay, so an interval marked Mon|Wed is added on both the Monday and the
		/// Wednesday call.
		/// </summary>
		private static void convertInterval(IReadOnlyList<Timezone.Interval> intervalList, 
			int intellectDay, BS2NetDaySchedule bsDaySchedule)
		{
			bsDaySchedule.NumPeriods = 0;

			foreach (var interval in intervalList)
			{
				if ((interval.Day & intellectDay) == intellectDay)
				{
					// Intervals beyond the day's period capacity are dropped without notice.
					if (bsDaySchedule.NumPeriods < bsDaySchedule.Periods.Count)
					{
						bsDaySchedule.Periods[bsDaySchedule.NumPeriods].StartTime = convertTime(interval.BeginTime);
						bsDaySchedule.Periods[bsDaySchedule.NumPeriods].EndTime = convertTime(interval.EndTime);
						++bsDaySchedule.NumPeriods;
					}
				}
			}
		}

		/// <summary>
		/// The group id is the recurrence's numeric value plus one, so each recurrence kind gets
		/// its own group.
		/// </summary>
		public static BS2NetHolidayGroup ConvertHolidayGroup(BS2NetHolidayRecurrence recurrence, List<DateTime> holidays)
		{
			var hg = new BS2NetHolidayGroup();

			hg.Id = (uint)recurrence + 1;

			switch (recurrence)
			{
				// Non-recurring holidays are kept only from today on; Take keeps the first 128 in
				// list order, not the earliest 128.
				case BS2NetHolidayRecurrence.NoRecurrence:
					hg.Name = "Holidays";
					hg.Holidays = (from h in holidays where h >= DateTime.Today
								   select new BS2NetHoliday { Date = h, Recurrence = recurrence }).Take(128).ToArray();
					break;
				default:
					hg.Name = recurrence.ToString();
					// For any other recurrence, its numeric value is added to 2000 to give a year,
					// and only holidays in that year are kept; a value of 1 selects 2001.
					int recurrenceYear = 2000 + (int)recurrence;
					hg.Holidays = (from h in holidays where (h.Year == recurrenceYear)
								   select new BS2NetHoliday { Date = h, Recurrence = recurrence }).Take(128).ToArray();
					break;
			}

			return hg;
		}

		/// <summary>
		/// Builds one device access level with one door-schedule entry per resolved access point,
		/// plus an access group with the same id that holds just that level, so one id names both.
		/// </summary>
		public static Tuple<BS2NetAccessLevel, BS2NetAccessGroup> ConvertAccessLevel(uint id, string name,
			SharpUtils.Level accessLevel, 
			List<DoorIntellectObject> doorIntellectObjectList, ISupremaAssociationStorage associationStorage)
		{
			var lvl = new BS2NetAccessLevel();

			lvl.Id = id;
			lvl.Name = name;

			lvl.NumDoorSchedules = 0;
			
			foreach (var accessPoint in accessLevel.AccessPoints)
			{
				// The level's door-schedule array is fixed-size; remaining access points are
				// ignored once it is full.
				if (lvl.NumDoorSchedules >= lvl.DoorSchedules.Count)
				{
					break;
				}

				// A door matches on both CoreType and CoreId; access points with no known door are
				// skipped, and the first match wins.
				var doorIntellectObject = doorIntellectObjectList.Find(x => (x.CoreType == accessPoint.Type)
					&& (x.CoreId == accessPoint.Id));
				if (doorIntellectObject == null)
				{
					continue;
				}
				
				switch (accessPoint.TimeZone)
				{
					// Time zone -2 maps to the "never" schedule and -1 to the "always" schedule;
					// any other value must be a time zone that already has an association.
					case -2:
						// never
						lvl.DoorSchedules[lvl.NumDoorSchedules].DoorId = doorIntellectObject.Id;
						lvl.DoorSchedules[lvl.NumDoorSchedules].ScheduleId = SCHEDULE_NEVER;
						++lvl.NumDoorSchedules;
						break;
					case -1:
						// always
						lvl.DoorSchedules[lvl.NumDoorSchedules].DoorId = doorIntellectObject.Id;
						lvl.DoorSchedules[lvl.NumDoorSchedules].ScheduleId = SCHEDULE_ALWAYS;
						++lvl.NumDoorSchedules;
						break;
					default:
						var association = associationStorage.FindTimeZoneByIntellectId(accessPoint.TimeZone);
						// Access points whose time zone has no device schedule are left out rather
						// than given a default.
						if (association != null)
						{
							lvl.DoorSchedules[lvl.NumDoorSchedules].DoorId = doorIntellectObject.Id;
							lvl.DoorSchedules[lvl.NumDoorSchedules].ScheduleId = association.DeviceId;
							++lvl.NumDoorSchedules;
						}
						break;
				}
			}

			var group = new BS2NetAccessGroup();
			group.Id = id;
			group.Name = name;
			group.NumAccessLevels = 1;
			group.AccessLevels[0] = id;

			return Tuple.Create(lvl, group);
		}

		/// <summary>
		/// Time zones with no association fall back to schedule id 0, the same value as
		/// SCHEDULE_NEVER.
		/// </summary>
		public static BS2NetScheduledLockUnlockZone ConvertScheduledLockUnlockZone(uint id,
			LockUnlockZone zone, 
			List<DoorIntellectObject> doors,
			ISupremaAssociationStorage associationStorage)
		{
			var lockTzAssociation = associationStorage.FindTimeZoneByIntellectId(zone.LockTimeZoneId);
			var unlockTzAssociation = associationStorage.FindTimeZoneByIntellectId(zone.UnlockTimeZoneId);
			var zoneDoorIds = zone.DoorIds;
			
			var lockUnlockZone = new BS2NetScheduledLockUnlockZone();
			lockUnlockZone.ZoneId = id;
			lockUnlockZone.LockScheduleId = lockTzAssociation?.DeviceId ?? 0;
			lockUnlockZone.UnlockScheduleId = unlockTzAssociation?.DeviceId ?? 0;
			// Keeps doors whose CoreId is a key in the zone's DoorIds and emits their device ids,
			// in the order of the doors list.
			lockUnlockZone.DoorIds = (from d in doors where zoneDoorIds.ContainsKey(d.CoreId) select d.Id).ToArray();

			return lockUnlockZone;
		}

		/// <summary>
		/// Uses the fixed id 1, the same value as ACCESS_GROUP_ALWAYS, which ConvertUser assigns to
		/// always-access users; every door, up to the array's capacity, gets the "always" schedule.
		/// </summary>
		public static Tuple<BS2NetAccessLevel, BS2NetAccessGroup> ConvertAlwaysAccessLevel(string name,
			List<DoorIntellectObject> doorIntellectObjectList, ISupremaAssociationStorage associationStorage)
		{
			const uint id = 1;

			var lvl = new BS2NetAccessLevel();

			lvl.Id = id;
			lvl.Name = name;

			lvl.NumDoorSchedules = 0;
			foreach (var door in doorIntellectObjectList)
			{
				if (lvl.NumDoorSchedules < lvl.DoorSchedules.Count)
				{
					lvl.DoorSchedules[lvl.NumDoorSchedules].DoorId = door.Id;
					lvl.DoorSchedules[lvl.NumDoorSchedules].ScheduleId = SCHEDULE_ALWAYS;
					++lvl.NumDoorSchedules;
				}
			}

			var group = new BS2NetAccessGroup();
			group.Id = id;
			group.Name = name;
			group.NumAccessLevels = 1;
			group.AccessLevels[0] = id;

			return Tuple.Create(lvl, group);
		}

		/// <summary>
		/// Builds one device user blob; userDataOptions chooses which credential kinds are written,
		/// and the device support flags control the QR code, extended faces and the extended auth
		/// settings.
		/// </summary>
		public static BS2NetUserFaceExBlob ConvertUser(string id, User user, Support userDataOptions, 
			BS2Support support, List<DoorIntellectObject> doorIntellectObjectList, ISupremaAssociationStorage associationStorage)
		{
			var blob = new BS2NetUserFaceExBlob();

			blob.User.UserId = id;
			// The Disabled bit is OR-ed in only for blocked users; other flag bits are kept as
			// they are.
			blob.User.Flag |= user.IsBlocked ? BS2NetUserFlag.Disabled : 0;
			blob.User.NumCards = 0;
			blob.User.NumFingers = 0;
			blob.User.NumFaces = 0;

			// With no start date the user is valid from 1 January 2001; with no expiry the user is
			// valid until ten years from today.
			blob.Setting.StartTime = user.Begin ?? new DateTime(2001, 1, 1);
			blob.Setting.EndTime = user.Expired ?? (DateTime.Now.Date.AddYears(10));

			// Each mode is read from a string code in the extended parameters; a missing or
			// unknown code gives the SDK default.
			blob.Setting.CardAuthMode = convertUserCardAuthMode(user.ExtendedParams, "zalrifen_card_auth_mode");
			blob.Setting.FingerAuthMode = convertUserFingerAuthMode(user.ExtendedParams, "zalrifen_finger_auth_mode");
			blob.Setting.IdAuthMode = convertUserIdAuthMode(user.ExtendedParams, "zalrifen_id_auth_mode");
			blob.Setting.SecurityLevel = convertUserSecurityLevel(user.ExtendedParams, "suprema_security_level");

			blob.UserName = getUserFullName(user);

			// "Never" takes precedence over "always"; in both cases only the first group slot is
			// set.
			if (user.IsNeverLevel)
			{
				blob.AccessGroupId[0] = ACCESS_GROUP_NEVER;
			}
			else if (user.IsAlwaysLevel)
			{
				blob.AccessGroupId[0] = ACCESS_GROUP_ALWAYS;
			}
			else
			{
				int groupIndex = 0;

				// Each active level is turned into the device id of its association; unassociated
				// levels are skipped and levels beyond the slot count are ignored.
				foreach (var intellectId in user.ActiveLevelIds)
				{
					if (groupIndex < blob.AccessGroupId.Count)
					{
						var association = associationStorage.FindAccessLevelByIntellectId(intellectId);
						if (association != null)
						{
							blob.AccessGroupId[groupIndex] = association.DeviceId;
							++groupIndex;
						}
					}
				}

				// When no level resolves, the user gets the "never" group instead of an empty
				// group list.
				if (groupIndex == 0)
				{
					blob.AccessGroupId[0] = ACCESS_GROUP_NEVER;
				}
			}

			// A blank or whitespace PIN is not written, even when PINs are supported.
			if (userDataOptions.HasFlag(Support.Pin) && (!String.IsNullOrWhiteSpace(user.PinCode)))
			{
				BS2NetConnection.MakePinCode(user.PinCode, blob.Pin);
			}

			if (userDataOptions.HasFlag(Support.Card))
			{
				List<User.Card> customCards;
				// Extra cards registered under the user's id are appended after the user's own
				// cards; having none is treated as an empty list.
				if (!CustomIds.Instance.UserCards.TryGetValue(user.Id, out customCards))
				{
					customCards = new List<User.Card>();
				}

				foreach (var card in user.Cards.Concat(customCards))
				{
					BS2NetCSNCard cardObj;
					// Cards that CardConverter cannot turn into a device card are skipped, and the
					// card count counts only those added.
					if (CardConverter.TryGetBS2NetCardFromCard(card.Facility, card.Code, out cardObj))
					{
						blob.CardObjs.Add(cardObj);
						++blob.User.NumCards;
					}
				}
			}

			string qrText;
			// A QR code is written only when the device supports it and the parameter is present
			// and not blank.
			if ((support.HasFlag(BS2Support.QrCode)) && user.ExtendedParams.TryGetValue("zalrifen_qr_code", out qrText))
			{
				if (!String.IsNullOrWhiteSpace(qrText))
				{
					BS2NetCSNCard qrCard;
					var err = BS2NetConnection.WriteQRCode(qrText, out qrCard);
					// A failed QR encoding throws with the SDK's error text, which aborts the
					// whole user conversion.
					if (BS2NetError.BS_SDK_SUCCESS != err)
					{
						throw new Exception(BS2NetErrorHelper.GetString(err));
					}
					blob.CardObjs.Add(qrCard);
					++blob.User.NumCards;
				}
			}

			if (userDataOptions.HasFlag(Support.Finger))
			{
				var fingerList = convertFingerprints(user.ExtendedParams, "suprema_fingerprints");

				blob.FingerObjs.AddRange(fingerList);
				// The count fits in a byte because convertFingerprints keeps at most
				// MAX_FINGERPRINTS entries.
				blob.User.NumFingers = (byte)fingerList.Count;
			}

			// Only one face form is filled: legacy templates when Face is requested in
			// userDataOptions, otherwise extended faces (or a photo placeholder) when the device
			// supports faces.
			if (userDataOptions.HasFlag(Support.Face))
			{
				var faceList = ConvertFaces(user.ExtendedParams, "zalrifen_faces");

				blob.FaceObjs.AddRange(faceList);
				blob.User.NumFaces = (byte)faceList.Count;
			}
			else if (support.HasFlag(BS2Support.Face))
			{
				var faceExList = ConvertFaceExs(user.Id, user.ExtendedParams, "zalrifen_faces");

				blob.FaceExObjs.AddRange(faceExList);
				blob.User.NumFaces = (byte)faceExList.Count;
				Trace.TraceInformation(String.Format("suprema: user[{0} faceListCount={1} exCount={2} numFaces={3}",
					user.Id, faceExList.Count, blob.FaceExObjs.Count, blob.User.NumFaces));
			}

			// The extended auth-mode settings are filled whenever the device reports any support
			// flag.
			if (support != BS2Support.None)
			{
				blob.SettingEx.FaceAuthMode = convertUserExFaceAuthMode(user.ExtendedParams, "zalrifen_ex_face_auth_mode");
				blob.SettingEx.FingerAuthMode = convertUserExFingerprintAuthMode(user.ExtendedParams, "zalrifen_ex_finger_auth_mode");
				blob.SettingEx.CardAuthMode = convertUserExCardAuthMode(user.ExtendedParams, "zalrifen_ex_card_auth_mode");
				blob.SettingEx.IdAuthMode = convertUserExIdAuthMode(user.ExtendedParams, "zalrifen_ex_id_auth_mode");
			}

			return blob;
		}

		/// <summary>
		/// Builds a double quote followed by the name, then the surname and patronymic, each with a
		/// leading space when present and non-empty; name X and surname Y give "X Y with no
		/// patronymic part.
		/// </summary>
		private static string getUserFullName(User user)
		{
			var sb = new StringBuilder();
			sb.AppendFormat("\"{0}", user.Name);

			string surname = null;
			if (user.ExtendedParams.TryGetValue("surname", out surname) && (!String.IsNullOrEmpty(surname)))
			{
				sb.AppendFormat(" {0}", surname);
			}

			string patronymic = null;
			if (user.ExtendedParams.TryGetValue("patronymic", out patronymic) && (!String.IsNullOrEmpty(patronymic)))
			{
				sb.AppendFormat(" {0}", patronymic);
			}

			return sb.ToString();
		}

		/// <summary>
		/// TryGetValue leaves v null when the key is missing, so the switch falls through to
		/// Default; only the exact strings "1" to "6" match, so "03" or " 3" also give Default.
		/// </summary>
		private static BS2NetUserCardAuthMode convertUserCardAuthMode(IDictionary<string, string> extendedParams, string paramName)
		{
			string v;
			extendedParams.TryGetValue(paramName, out v);
			switch (v)
			{
				case "1": return BS2NetUserCardAuthMode.CardOnly;
				case "2": return BS2NetUserCardAuthMode.CardOrPin;
				case "3": return BS2NetUserCardAuthMode.CardPlusPin;
				case "4": return BS2NetUserCardAuthMode.CardPlusFingerprint;
				case "5": return BS2NetUserCardAuthMode.CardFingerprintPlusPin;
				case "6": return BS2NetUserCardAuthMode.CardFingerprintOrPin;
			}

			return BS2NetUserCardAuthMode.Default;
		}

		private static BS2NetUserFingerAuthMode convertUserFingerAuthMode(IDictionary<string, string> extendedParams, string paramName)
		{
			string v;
			extendedParams.TryGetValue(paramName, out v);
			switch (v)
			{
				case "1": return BS2NetUserFingerAuthMode.FingerprintOnly;
				case "2": return BS2NetUserFingerAuthMode.FingerprintOrCard;
				case "3": return BS2NetUserFingerAuthMode.FingerprintPlusPin;
			}

			return BS2NetUserFingerAuthMode.Default;
		}

		private static BS2NetUserIdAuthMode convertUserIdAuthMode(IDictionary<string, string> extendedParams, string paramName)
		{
			string v;
			extendedParams.TryGetValue(paramName, out v);
			switch (v)
			{
				case "1": return BS2NetUserIdAuthMode.IDPlusFingerprint;
				case "2": return BS2NetUserIdAuthMode.IDPlusFingerprintOrCredential;
				case "3": return BS2NetUserIdAuthMode.IDPlusFingerprintPlusCredential;
				case "4": return BS2NetUserIdAuthMode.IDPlusFingerprintPlusPin;
				case "5": return BS2NetUserIdAuthMode.CustomMode;
			}

			return BS2NetUserIdAuthMode.Default;
		}

		/// <summary>
		/// Unlike the other mappings, the fallback here is Inherited, and code "3" is what selects
		/// Default.
		/// </summary>
		private static BS2NetUserSecurityLevel convertUserSecurityLevel(IDictionary<string, string> extendedParams, string paramName)
		{
			string v;
			extendedParams.TryGetValue(paramName, out v);
			switch (v)
			{
				case "1": return BS2NetUserSecurityLevel.Lowest;
				case "2": return BS2NetUserSecurityLevel.Low;
				case "3": return BS2NetUserSecurityLevel.Default;
				case "4": return BS2NetUserSecurityLevel.Secure;
				case "5": return BS2NetUserSecurityLevel.Secure_Level2;
			}

			return BS2NetUserSecurityLevel.Inherited;
		}

		private static BS2NetFaceAuthMode convertUserExFaceAuthMode(IDictionary<string, string> extendedParams, string paramName)
		{
			string v;
			extendedParams.TryGetValue(paramName, out v);
			switch (v)
			{
				case "1": return BS2NetFaceAuthMode.FaceOnly;
				case "2": return BS2NetFaceAuthMode.FaceOrCard;
				case "3": return BS2NetFaceAuthMode.FacePlusPin;
				case "4": return BS2NetFaceAuthMode.FaceOrPin;
				case "5": return BS2NetFaceAuthMode.FaceThenPin;
				case "6": return BS2NetFaceAuthMode.CustomMode;
			}

			return BS2NetFaceAuthMode.Default;
		}

		private static BS2NetFingerprintAuthMode convertUserExFingerprintAuthMode(IDictionary<string, string> extendedParams, string paramName)
		{
			string v;
			extendedParams.TryGetValue(paramName, out v);
			switch (v)
			{
				case "1": return BS2NetFingerprintAuthMode.FingerprintOnly;
				case "2": return BS2NetFingerprintAuthMode.FingerprintOrCard;
				case "3": return BS2NetFingerprintAuthMode.FingerprintPlusPin;
				case "4": return BS2NetFingerprintAuthMode.FingerprintOrPin;
				case "5": return BS2NetFingerprintAuthMode.FingerprintThenPin;
				case "6": return BS2NetFingerprintAuthMode.CustomMode;
			}

			return BS2NetFingerprintAuthMode.Default;
		}

		/// <summary>
		/// Codes "1" to "16" are matched as exact strings; anything else, including a missing key,
		/// gives Default.
		/// </summary>
		private static BS2NetCardAuthMode convertUserExCardAuthMode(IDictionary<string, string> extendedParams, string paramName)
		{
			string v;
			extendedParams.TryGetValue(paramName, out v);
			switch (v)
			{
				case "1": return BS2NetCardAuthMode.CardOnly;
				case "2": return BS2NetCardAuthMode.CardOrFinger;
				case "3": return BS2NetCardAuthMode.CardPlusFinger;
				case "4": return BS2NetCardAuthMode.CardPlusFingerOrPin;
				case "5": return BS2NetCardAuthMode.CardPlusFingerThenPin;
				case "6": return BS2NetCardAuthMode.CardOrPin;
				case "7": return BS2NetCardAuthMode.CardPlusPin;
				case "8": return BS2NetCardAuthMode.CardThenPin;
				case "9": return BS2NetCardAuthMode.CardOrFingerPlusPin;
				case "10": return BS2NetCardAuthMode.CardOrFingerThenPin;
				case "11": return BS2NetCardAuthMode.CardOrFingerOrPin;
				case "12": return BS2NetCardAuthMode.CardFingerPlusPin;
				case "13": return BS2NetCardAuthMode.CardFingerThenPin;
				case "14": return BS2NetCardAuthMode.CardFingerOrPin;
				case "15": return BS2NetCardAuthMode.FingerOnly;
				case "16": return BS2NetCardAuthMode.CustomMode;
			}

			return BS2NetCardAuthMode.Default;
		}

		private static BS2NetIdAuthMode convertUserExIdAuthMode(IDictionary<string, string> extendedParams, string paramName)
		{
			string v;
			extendedParams.TryGetValue(paramName, out v);
			switch (v)
			{
				case "1": return BS2NetIdAuthMode.IdOnly;
				case "2": return BS2NetIdAuthMode.IdPlusFinger;
				case "3": return BS2NetIdAuthMode.IdPlusFingerOrCard;
				case "4": return BS2NetIdAuthMode.IdPlusFingerCardOrPin;
				case "5": return BS2NetIdAuthMode.IdPlusFingerThenCardOrPin;
				case "6": return BS2NetIdAuthMode.IdPlusFaceOrCard;
				case "7": return BS2NetIdAuthMode.IdPlusFaceCardOrPin;
				case "8": return BS2NetIdAuthMode.IdPlusFaceThenCardOrPin;
				case "9": return BS2NetIdAuthMode.FaceOrCard;
				case "10": return BS2NetIdAuthMode.FaceCardOrPin;
				case "11": return BS2NetIdAuthMode.FaceThenCardOrPin;
				case "12": return BS2NetIdAuthMode.IdPlusFaceOrFinger;
				case "13": return BS2NetIdAuthMode.IdPlusFaceOrFingerOrCard;
				case "14": return BS2NetIdAuthMode.IdPlusFaceOrFingerOrPin;
				case "15": return BS2NetIdAuthMode.CustomMode;
			}

			return BS2NetIdAuthMode.Default;
		}

		/// <summary>
		/// Parses the stored fingerprint list; a missing parameter or unparsable text gives an
		/// empty list.
		/// </summary>
		private static BS2NetList<BS2NetFingerprint> convertFingerprints(IDictionary<string, string> extendedParams, string paramName)
		{
			var rv = new BS2NetList<BS2NetFingerprint>();

			string v = null;
			if (!extendedParams.TryGetValue(paramName, out v))
			{
				return new BS2NetList<BS2NetFingerprint>();
			}

			var fingerprintIntellectDataList = FingerprintIntellectDataConverter.StringToFingerprintIntelelctDataList(v);
			if (fingerprintIntellectDataList == null)
			{
				return new BS2NetList<BS2NetFingerprint>();
			}

			foreach (var fingerprintIntellectData in fingerprintIntellectDataList)
			{
				// The limit is checked before the entry itself, so malformed entries after the
				// tenth are never looked at.
				if (rv.Count >= MAX_FINGERPRINTS)
				{
					break;
				}

				// A single null or undecodable entry discards every fingerprint, not just that
				// one.
				if (fingerprintIntellectData == null)
				{
					return new BS2NetList<BS2NetFingerprint>();
				}

				var fingerprint = convertFingerprint(fingerprintIntellectData);
				if (fingerprint == null)
				{
					return new BS2NetList<BS2NetFingerprint>();
				}

				// Indexes are given again in sequence (0, 1, 2, ...) in the order the entries are
				// kept.
				fingerprint.Index = (byte)rv.Count;
				rv.Add(fingerprint);
			}

			return rv;
		}

		/// <summary>
		/// Flag value 1 marks a duress finger and any other value a normal one; both templates must
		/// be decoded and copied, or null is returned.
		/// </summary>
		private static BS2NetFingerprint convertFingerprint(FingerprintIntellectData fingerprintIntellectData)
		{
			var bsFingerprint = new BS2NetFingerprint();

			bsFingerprint.Flag = (fingerprintIntellectData.Flag == 1) ? BS2NetFingerprintFlag.DuressFinger : BS2NetFingerprintFlag.Default;
			// Index starts at 0; the caller assigns each fingerprint its own index.
			bsFingerprint.Index = 0;

			try
			{
				bsFingerprint.Data[0].Fill(Convert.FromBase64String(fingerprintIntellectData.Template1));
				bsFingerprint.Data[1].Fill(Convert.FromBase64String(fingerprintIntellectData.Template2));
			}
			catch
			{
				return null;
			}

			return bsFingerprint;
		}

		/// <summary>
		/// Converts only the non-extended face templates; the filter lets null entries through so
		/// that they reach the check below.
		/// </summary>
		internal static BS2NetList<BS2NetFace> ConvertFaces(IDictionary<string, string> extendedParams, string paramName)
		{
			var rv = new BS2NetList<BS2NetFace>();

			string v = null;
			if (!extendedParams.TryGetValue(paramName, out v))
			{
				return new BS2NetList<BS2NetFace>();
			}

			var faceIntellectDataList = FaceIntellectDataConverter.StringToIntellectFaceList(v);
			if (faceIntellectDataList == null)
			{
				return new BS2NetList<BS2NetFace>();
			}

			int index = 0;
			foreach (var faceIntellectData in faceIntellectDataList.Where(d => (d == null) || !d.IsTemplateEx))
			{
				// A null entry or a failed conversion empties the whole result, as with
				// fingerprints.
				if (faceIntellectData == null)
				{
					return new BS2NetList<BS2NetFace>();
				}
				
				// The index counts only faces that pass the filter, so kept faces are numbered 0,
				// 1, 2, ...
				var face = convertFace(faceIntellectData, (byte)index++);
				if (face == null)
				{
					return new BS2NetList<BS2NetFace>();
				}

				rv.Add(face);
			}

			return rv;
		}

		/// <summary>
		/// True only if the photo file exists and is at least 250 pixels in both width and height;
		/// errors opening or decoding the file reach the caller.
		/// </summary>
		internal static bool CheckUserHasSuitablePhoto(string userId)
		{
			var path = GetPersonPhotoPath(userId);
			if (!File.Exists(path))
			{
				return false;
			}

			using (var fs = File.OpenRead(path))
			using (var bmp = System.Drawing.Image.FromStream(fs, false, false))
			{
				return (bmp.Width >= 250) && (bmp.Height >= 250);
			}
		}

		internal static string GetPersonPhotoPath(string userId)
		{
			// The photo sits under the Intellect root, in Bmp/Person, named after the user id with
			// a .bmp extension.
			return Path.Combine(ITV.AppSetting.IntellectRoot.Root, "Bmp", "Person", userId + ".bmp");
		}

		/// <summary>
		/// Converts only extended face templates; a missing or unparsable parameter is treated as
		/// an empty list.
		/// </summary>
		internal static BS2NetList<BS2NetFaceEx> ConvertFaceExs(string userId, IDictionary<string, string> extendedParams, string paramName)
		{
			var rv = new BS2NetList<BS2NetFaceEx>();

			List<FaceIntellectData> faceIntellectDataList = new List<FaceIntellectData>();
			string v = null;
			if (extendedParams.TryGetValue(paramName, out v))
			{
				faceIntellectDataList = FaceIntellectDataConverter.StringToIntellectFaceList(v) ?? faceIntellectDataList;
			}

			Trace.TraceInformation(String.Format("suprema: user[{0}] faceIntellectDataList={1}", 
				userId, faceIntellectDataList.Count));

			int index = 0;
			foreach (var faceIntellectData in faceIntellectDataList.Where(d => (d == null) || d.IsTemplateEx))
			{
				// Unlike ConvertFaces, a null entry or failed conversion stops the loop but keeps
				// the faces already converted.
				if (faceIntellectData == null)
				{
					break;
				}

				var face = convertFaceEx(faceIntellectData, (byte)index++);
				if (face == null)
				{
					break;
				}

				rv.Add(face);
			}

			try
			{
				// With no extended face, a suitable photo adds one face entry with an empty raw
				// image and no templates.
				if ((rv.Count == 0) && CheckUserHasSuitablePhoto(userId))
				{
					rv.Add(new BS2NetFaceEx { RawImageData = new BS2NetValueArray<byte>() });
				}
			}
			catch
			{
				Trace.TraceError("suprema: user[" + userId + "] has a bad photo");
				Notice?.Invoke(null, new NoticeEventArgs(String.Format(Resources.BadUserImageFmt, userId)));
			}
			

			return rv;
		}

		/// <summary>
		/// Callers filter out extended templates first, so the exception only guards against a
		/// wrong call.
		/// </summary>
		private static BS2NetFace convertFace(FaceIntellectData faceIntellectData, byte index)
		{
			if (faceIntellectData.IsTemplateEx)
			{
				throw new ArgumentException("Wrong template", nameof(faceIntellectData));
			}

			var rv = new BS2NetFace();
			rv.FaceIndex = index;
			rv.Flag = faceIntellectData.Flag;

			// More templates than the device structure holds makes the whole face invalid rather
			// than cut short.
			if (faceIntellectData.TemplateData.Count > rv.TemplateData.Count)
			{
				return null;
			}

			rv.NumOfTemplate = (byte)faceIntellectData.TemplateData.Count;
			for (int i = 0; i < faceIntellectData.TemplateData.Count; ++i)
			{
				byte[] templateBuff;
				try
				{
					templateBuff = Convert.FromBase64String(faceIntellectData.TemplateData[i]);
				}
				catch
				{
					return null;
				}

				// An empty template leaves its slot as created and still counts in NumOfTemplate.
				if (templateBuff.Length == 0)
				{
					// empty templates are allowed
					continue;
				}

				// A non-empty template must be exactly the slot's size; any other length rejects
				// the face.
				if (templateBuff.Length != rv.TemplateData[i].Count)
				{
					return null;
				}

				rv.TemplateData[i].Fill(templateBuff);
			}

			return rv;
		}

		/// <summary>
		/// Mirrors convertFace for extended templates, and also copies the visible and IR images
		/// and marks which templates are IR.
		/// </summary>
		private static BS2NetFaceEx convertFaceEx(FaceIntellectData faceIntellectData, byte index)
		{
			if (!faceIntellectData.IsTemplateEx)
			{
				throw new ArgumentException("Wrong template", nameof(faceIntellectData));
			}

			var rv = new BS2NetFaceEx();
			rv.FaceIndex = index;
			rv.Flag = faceIntellectData.Flag;
			rv.NumOfTemplate = (byte)faceIntellectData.TemplateData.Count;
			rv.ImageLen = (uint)faceIntellectData.ImageLen;
			// The image decoding is outside any try, so malformed base64 in the image fields
			// throws FormatException to the caller instead of returning null.
			rv.ImageData.Fill(Convert.FromBase64String(faceIntellectData.ImageData));
			rv.IrImageData.Fill(Convert.FromBase64String(faceIntellectData.IRImageData));
			rv.IrImageLen = faceIntellectData.IRImageLen;

			// NumOfTemplate is set before this check, but an oversized count still makes the whole
			// face null.
			if (rv.NumOfTemplate > rv.TemplateEx.Count)
			{
				return null;
			}

			for (int i = 0; i < faceIntellectData.TemplateData.Count; ++i)
			{
				byte[] templateBuff;
				try
				{
					templateBuff = Convert.FromBase64String(faceIntellectData.TemplateData[i]);
				}
				catch
				{
					return null;
				}

				if (templateBuff.Length == 0)
				{
					// empty templates are allowed
					continue;
				}

				if (templateBuff.Length != rv.TemplateEx[i].Data.Count)
				{
					return null;
				}

				rv.TemplateEx[i].Data.Fill(templateBuff);
				// The IR marker is taken from the same index as the template, so TemplateIsIR must
				// have at least as many entries as TemplateData.
				rv.TemplateEx[i].IsIR = faceIntellectData.TemplateIsIR[i];
				// The flag is forced to 1 once any non-empty template is copied; a face whose
				// templates are all empty keeps its original flag.
				rv.Flag = 1;
			}

			return rv;
		}
	}
}
