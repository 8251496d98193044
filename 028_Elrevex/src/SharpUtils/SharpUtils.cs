/*
 * Parses schedule records into weekly intervals and shift-cycle intervals and tests them against
 * the clock. Timezone.TryParse takes either a separator-delimited string or a message carrying
 * INTERVAL.* parameters. Each begin/end/days triple becomes an Interval when the days field is a
 * weekday bitmask, or a ShiftworkInterval when it matches the shift pattern. Both parsers read
 * extension parameter names from SprParser.Get().ExtTimeZoneParams. IsActive checks the current
 * time against both lists, and ConvertToDays spreads the weekday masks into seven per-day lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SharpUtils
{
	/// <summary>
	/// Holds the count of extended parameters that a message reports for a given base parameter
	/// name.
	/// </summary>
	class ExtendedParamsDataInfo
	{
		internal readonly int ExParamsCount;
		protected ExtendedParamsDataInfo(int exParamsCount)
		{
			ExParamsCount = exParamsCount;
		}

		/// <summary>
		/// The count parameter is named "{baseParamName}_ex_params_count". If it is absent, the
		/// method throws ArgumentException instead of returning a default.
		/// </summary>
		internal static ExtendedParamsDataInfo GetInfoFromMessage(ITV.Misc.Msg message, string baseParamName)
		{
			string exParamsCountParamName = string.Format("{0}_ex_params_count", baseParamName);
			if (!message.IsExists(exParamsCountParamName))
				throw new ArgumentException("MDL parser version too old!");
			return new ExtendedParamsDataInfo(message.GetParamAsInt32(exParamsCountParamName));
		}
	}

	/// <summary>
	/// Adds the fixed-parameter count to the extended count inherited from the base class.
	/// </summary>
	sealed class FixedParamsDataInfo : ExtendedParamsDataInfo
	{
		internal readonly int FixedParamsCount;

		private FixedParamsDataInfo(int fixedParamsCount, int exParamsCount)
			: base(exParamsCount)
		{
			FixedParamsCount = fixedParamsCount;
		}

		/// <summary>
		/// Hides the base factory. Only "{base}_params_count" is checked for presence before both
		/// counts are read.
		/// </summary>
		internal static new FixedParamsDataInfo GetInfoFromMessage(ITV.Misc.Msg message, string baseParamName)
		{
			string fixedParamsCountParamName = string.Format("{0}_params_count", baseParamName);
			if (!message.IsExists(fixedParamsCountParamName))
				throw new ArgumentException("MDL parser version too old!");
			return new FixedParamsDataInfo(message.GetParamAsInt32(fixedParamsCountParamName), message.GetParamAsInt32(string.Format("{0}_ex_params_count", baseParamName)));
		}
	}

	/// <summary>
	/// Single control characters used as field delimiters. The Timezone string format splits on
	/// SEPARATOR2.
	/// </summary>
	static class SeparatorConfig
	{
		internal static readonly char CII_TYPE_DELIM = '\x01';
		internal static readonly char CII_PARAM_NAME_DELIM = '\x02';
		internal static readonly char CII_PARAM_NAMES_DELIM = '\x03';
		internal static readonly char CII_PARAM_DELIM = '\x04';
		internal static readonly char CII_INSTANCE_DELIM = '\x05';

		internal static readonly char SEPARATOR1 = '\x01';
		internal static readonly char SEPARATOR2 = '\x02';
		internal static readonly char SEPARATOR3 = '\x03';
	}

	internal sealed class Timezone
	{
		/// <summary>
		/// Accepts "640" or "512", then a dd.mm.yyyy-shaped date, then a period of one to three
		/// digits. This decides whether a days field is parsed as a shift cycle.
		/// </summary>
		private static readonly string SHIFTWORK_DAYS_REGEX = "^(640|512),(\\d{2}).(\\d{2}).(\\d{4}),(\\d{1,3})$";
		/// <summary>
		/// Times are parsed with the current culture, so the resulting DateTime carries today's
		/// date. The interval checks compare only TimeOfDay.
		/// </summary>
		private static readonly string[] TIME_FORMATS = {
			"HH:mm:ss",
			"H:mm"
		};

		private static readonly int DEFAULT_PARAMS_COUNT = 2;


		/// <summary>
		/// One time range on a single day, as produced by ConvertToDays.
		/// </summary>
		internal class DayInterval
		{
			internal readonly DateTime BeginTime;
			internal readonly DateTime EndTime;
			internal readonly bool SkipHolidays;

			internal DayInterval(DateTime beginTime, DateTime endTime, bool skipHolidays)
			{
				BeginTime = beginTime;
				EndTime = endTime;
				SkipHolidays = skipHolidays;
			}
		}

		/// <summary>
		/// A time range that repeats on the weekdays set in Day. Bit 0 is Monday and bit 6 is
		/// Sunday; bit 0x80 marks SkipHolidays.
		/// </summary>
		internal class Interval
		{
			internal readonly int Day;
			internal readonly DateTime EndTime;
			internal readonly DateTime BeginTime;

			private Interval() { }

			private Interval(DateTime beginTime, DateTime endTime, int days)
			{
				Day = days;
				EndTime = endTime;
				BeginTime = beginTime;
			}

			/// <summary>
			/// Succeeds only when both times match TIME_FORMATS and the days field is an integer.
			/// Otherwise result is null.
			/// </summary>
			internal static bool TryParse(string strBeginTime, string strEndTime, string strDays, out Interval result)
			{
				if (DateTime.TryParseExact(strBeginTime, Timezone.TIME_FORMATS, null, DateTimeStyles.None, out var parsedBeginTime)
					&& DateTime.TryParseExact(strEndTime, Timezone.TIME_FORMATS, null, DateTimeStyles.None, out var parsedEndTime)
					&& int.TryParse(strDays, out int parsedDays)
				)
				{
					result = new Interval(parsedBeginTime, parsedEndTime, parsedDays);
					return true;
				}
				else
				{
					result = null;
					return false;
				}
			}

			/// <summary>
			/// Compares only the time of day, and both ends are inclusive. When the end is earlier
			/// than the begin, the range wraps past midnight. For example, with 22:00–06:00, the
			/// time 23:30 and the time 03:00 match but 12:00 does not.
			/// </summary>
			internal static bool IsDayIncludesDateTime(DateTime wantedDateTime, DateTime beginDateTime, DateTime endDateTime)
			{
				var wantedTime = wantedDateTime.TimeOfDay;
				var endTime = endDateTime.TimeOfDay;
				var beginTime = beginDateTime.TimeOfDay;

				if (endTime >= beginTime) // +----
					return beginTime <= wantedTime && wantedTime <= endTime;
				else // ----+
					return wantedTime >= beginTime || wantedTime <= endTime;
			}

			internal bool Includes(DateTime dateTime)
			{
				// Rotates the seven-bit mask left by one so that Monday (bit 0) lands on
				// DayOfWeek.Monday (1) and Sunday (bit 6) lands on 0. For example, 0x41 becomes
				// 0x83, which matches Sunday and Monday. Bit 7 of the result can never match any
				// day.
				var weekDay = Day & 0x7F;
				var rotatedWeekDay = weekDay << 1 | weekDay >> 6;
				return ((rotatedWeekDay & (1 << (byte)dateTime.DayOfWeek)) != 0)
					&& IsDayIncludesDateTime(dateTime, BeginTime, EndTime);
			}

			/// <summary>
			/// Projects a shift cycle onto the Monday-to-Sunday week that contains sourceTime and
			/// returns the matching weekday bitmask.
			/// </summary>
			internal static Interval FromShiftwork(ShiftworkInterval shiftworkInterval, DateTime sourceTime)
			{
				// Counts days back to Monday. Sunday counts as the last day of the week, so it
				// steps back 6.
				int weekdayShift = sourceTime.DayOfWeek == DayOfWeek.Sunday ? 6 : (int)sourceTime.DayOfWeek - 1;
				var startWeek = sourceTime.AddDays(-weekdayShift);//Monday Date of the sourceTime
				int resultDay = (shiftworkInterval.SkipHolidays) ? 0x80 : 0;
				var runningDay = startWeek;
				for (int i = 0; i < 7; i++)
				{
					// Days before the cycle start never get a bit.
					if (runningDay.Date >= shiftworkInterval.StartDate.Date)
					{
						// A period of 0 means a single occurrence on the start date, so the loop
						// can stop once that date is found.
						if (shiftworkInterval.Period == 0)
						{
							if (runningDay.Date == shiftworkInterval.StartDate.Date)
							{
								resultDay |= 1 << i;
								break;
							}
						}
						else
						{
							// StartDate has no time part, so Days is the whole-day difference. For
							// example, with period 3 and a Tuesday start, Tuesday (0) and Friday
							// (3) match, giving 0x12.
							if (((runningDay - shiftworkInterval.StartDate).Days % shiftworkInterval.Period ) == 0)
							{
								resultDay |= 1 << i;
							}
						}
					}
					runningDay = runningDay.AddDays(1);
				}
				return new Interval(shiftworkInterval.BeginDateTime, shiftworkInterval.EndDateTime, resultDay);
			}

			/// <summary>
			/// Groups intervals that share identical begin and end DateTime values and ORs their
			/// day masks. For example, 0x01 and 0x04 for the same hours become one interval with
			/// 0x05.
			/// </summary>
			internal static List<Interval> MergeByTime(List<Interval> source)
			{
				return source
					.ToLookup(x => Tuple.Create(x.BeginTime, x.EndTime))
					.Select(x => x.Aggregate(0, (days, i) => days | i.Day, ds => new Interval(x.First().BeginTime, x.First().EndTime, ds)))
					.ToList();
			}

			/// <summary>
			/// Uses the week that contains DateTime.Now.
			/// </summary>
			internal static Interval FromShiftwork(ShiftworkInterval shiftworkInterval)
			{
				return Interval.FromShiftwork(shiftworkInterval, DateTime.Now);

			}

		}

		/// <summary>
		/// A time range that recurs every Period days from StartDate. SkipHolidays is set when the
		/// leading flag is "640".
		/// </summary>
		internal class ShiftworkInterval
		{
			internal readonly int Period;
			internal readonly bool SkipHolidays;
			internal readonly DateTime StartDate;
			internal readonly DateTime EndDateTime;
			internal readonly DateTime BeginDateTime;


			private static readonly string HOLIDAY_FLAG = "640";
			private static readonly string DATE_FORMAT = "dd.MM.yy";
			private static readonly string LONG_DATE_FORMAT = "dd.MM.yyyy";

			private ShiftworkInterval() { }

			internal ShiftworkInterval(DateTime startDate, DateTime beginDateTime, DateTime endDateTime, int period, bool skipHolidays)
			{
				StartDate = startDate;
				EndDateTime = endDateTime;
				BeginDateTime = beginDateTime;
				Period = period;
				SkipHolidays = skipHolidays;
			}

			/// <summary>
			/// The third argument must split on commas into exactly three parts: flag, start date,
			/// and period. The period must be a non-negative integer.
			/// </summary>
			internal static bool TryParse(string beginDateStr, string endDateStr, string daysDatePeriodStr, out ShiftworkInterval result)
			{
				var daysDatePeriodParts = daysDatePeriodStr.Split(',');
				if (daysDatePeriodParts.Length != 3)
				{
					result = null;
					return false;
				}

				if (int.TryParse(daysDatePeriodParts[2], out var period)
					&& (period >= 0)
					&& DateTime.TryParseExact(daysDatePeriodParts[1], new [] { DATE_FORMAT, LONG_DATE_FORMAT }, null, DateTimeStyles.None, out var startDate)
					&& DateTime.TryParseExact(beginDateStr, Timezone.TIME_FORMATS, null, DateTimeStyles.None, out var parsedBeginTime)
					&& DateTime.TryParseExact(endDateStr, Timezone.TIME_FORMATS, null, DateTimeStyles.None, out var parsedEndTime)
				)
				{
					result = new ShiftworkInterval(startDate, parsedBeginTime, parsedEndTime, period, daysDatePeriodParts[0] == HOLIDAY_FLAG);
					return true;
				}
				else
				{
					result = null;
					return false;
				}
			}

			/// <summary>
			/// Days before StartDate never match. After that, the day must fall on the cycle and
			/// the time of day must lie within the range.
			/// </summary>
			internal bool Includes(DateTime dateTime)
			{
				if (dateTime < StartDate)
					return false;

				// Like Interval.FromShiftwork, a period of 0 matches the start date only, and any
				// other period matches every Period-th day.
				bool hour_min_day = (Period == 0)
					? dateTime.Date == StartDate.Date
					: ((dateTime - StartDate).Days % Period == 0);
				return hour_min_day && Interval.IsDayIncludesDateTime(dateTime, BeginDateTime, EndDateTime);
			}
		}

		internal enum MergeMode
		{
			DoNotMerge,
			HolidaysMatter,
			SeparateHolidays
		}

		internal enum StartOfTheWeek
		{
			Monday,
			Sunday
		}

		internal readonly int Number;
		internal readonly IReadOnlyList<Interval> Intervals;
		internal readonly IReadOnlyList<ShiftworkInterval> ShiftworkIntervals;
		internal readonly IReadOnlyDictionary<string, string> ExtendedParams;

		private static bool isShiftworkInterval(string daysStr)
		{
			return (daysStr != null) && Regex.Match(daysStr, SHIFTWORK_DAYS_REGEX).Success;
		}

		private Timezone(int number, List<Interval> weekdayintervals, List<ShiftworkInterval> shiftworkIntervals, Dictionary<string, string> extendedParams)
		{
			Number = number;
			Intervals = weekdayintervals;
			ShiftworkIntervals = shiftworkIntervals;
			ExtendedParams = extendedParams;
		}

		/// <summary>
		/// Parses a string split on SEPARATOR2. The first field is the timezone number, the second
		/// is not read, any extension values follow, and the rest are begin/end/days triples.
		/// </summary>
		internal static bool TryParse(string tzString, out Timezone destination)
		{
			destination = null;

			List<string> intervals = tzString.Split(SeparatorConfig.SEPARATOR2).ToList();
			// Fails when the number is not an integer or when fewer than two fields exist.
			if ((intervals.Count < DEFAULT_PARAMS_COUNT) || !int.TryParse(intervals[0], out var number))
				return false;

			var parsedExtParams = new Dictionary<string, string>();

			// Each entry maps a zero-based position to a parameter name. The value for that entry
			// is taken from field DEFAULT_PARAMS_COUNT + position.
			var extParamsHeaders = SprParser.Get().ExtTimeZoneParams;
			if (extParamsHeaders.Count() > 0)
			{
				if (intervals.Count < (extParamsHeaders.Count() + DEFAULT_PARAMS_COUNT))
					return false;

				foreach (var extParamNameIndex in extParamsHeaders)
					parsedExtParams[extParamNameIndex.Value] = intervals[DEFAULT_PARAMS_COUNT + extParamNameIndex.Key];
				// Removes as many fields as there are extension parameters, starting at index 1,
				// so the triple loop can still begin at DEFAULT_PARAMS_COUNT.
				intervals.RemoveRange(1, extParamsHeaders.Count());
			}

			var hols = new List<ShiftworkInterval>();
			var weekIntervals = new List<Interval>();
			if (intervals.Count != 1)
			{
				if ((intervals.Count < DEFAULT_PARAMS_COUNT) || ((intervals.Count - DEFAULT_PARAMS_COUNT) % 3 != 0))
					return false;

				// For example, the fields "5", any second field, "09:00", "18:00", "31" give
				// timezone 5 with one Interval whose mask 0x1F covers Monday to Friday.
				for (int index = DEFAULT_PARAMS_COUNT; (index + 3 - 1) < intervals.Count; index += 3)
				{
					// A triple that fails to parse is skipped silently. The timezone is still
					// returned.
					if (isShiftworkInterval(intervals[index + 2]))
					{
						if (ShiftworkInterval.TryParse(intervals[index], intervals[index + 1], intervals[index + 2], out var hol))
						{
							hols.Add(hol);
						}
					}
					else
					{
						if (Interval.TryParse(intervals[index], intervals[index + 1], intervals[index + 2], out var value))
						{
							weekIntervals.Add(value);
						}
					}
				}
			}

			destination = new Timezone(number, weekIntervals, hols, parsedExtParams);
			return true;
		}

		/// <summary>
		/// Reads the same data from a message: "time_zone" gives the number, and
		/// "INTERVAL.days.count" gives the number of indexed time1/time2/days parameters.
		/// </summary>
		internal static bool TryParse(ITV.Misc.Msg sprMessage, out Timezone destination)
		{
			if (!int.TryParse(sprMessage.GetParam("time_zone"), out var number))
			{
				destination = null;
				return false;
			}

			int days = sprMessage.GetParamAsInt32("INTERVAL.days.count");
			var hols = new List<ShiftworkInterval>();
			var weekIntervals = new List<Interval>();

			for (int dayIndex = 0; dayIndex < days; dayIndex++)
			{
				string beginTime = sprMessage.GetParam($"INTERVAL.time1.{dayIndex}");
				string endTime = sprMessage.GetParam($"INTERVAL.time2.{dayIndex}");
				string intervalDaysStr = sprMessage.GetParam($"INTERVAL.days.{dayIndex}");
				if (isShiftworkInterval(intervalDaysStr))
				{
					if (ShiftworkInterval.TryParse(beginTime, endTime, intervalDaysStr, out var hol))
					{
						hols.Add(hol);
					}
				}
				else
				{
					if (Interval.TryParse(beginTime, endTime, intervalDaysStr, out var value))
					{
						weekIntervals.Add(value);
					}
				}
			}

			var parsedExtParams = new Dictionary<string, string>();

			// Extension values are looked up in the message by parameter name rather than by
			// position.
			foreach (var extParamNameIndex in SprParser.Get().ExtTimeZoneParams)
				parsedExtParams[extParamNameIndex.Value] = sprMessage.GetParam(extParamNameIndex.Value);

			destination = new Timezone(number, weekIntervals, hols, parsedExtParams);
			return true;
		}

		/// <summary>
		/// Reads DateTime.Now once, so both lists are tested against the same instant.
		/// </summary>
		internal bool IsActive
		{
			get
			{
				DateTime currentDateTime = DateTime.Now;
				return ((Intervals.Any(interval => interval.Includes(currentDateTime))))
						||
						((ShiftworkIntervals.Any(shiftworkInterval => shiftworkInterval.Includes(currentDateTime))))
						;
			}
		}

		/// <summary>
		/// Returns keys 0–6, each mapped to that day's ranges. The mergeMode argument is not read
		/// here.
		/// </summary>
		internal Dictionary<int, List<DayInterval>> ConvertToDays(StartOfTheWeek sow, MergeMode mergeMode, bool withShiftwork = false)
		{

			var resultDaysIntervals =
				Enumerable.Range(0, 7)
					.ToDictionary(k => k, v => new List<DayInterval>());

			// Copies Intervals so that adding shift-cycle intervals leaves the stored list
			// unchanged.
			var dayIntervals = new List<Interval>(Intervals);
			if (withShiftwork)
			{
				dayIntervals.AddRange(ShiftworkIntervals.Select(shi => Timezone.Interval.FromShiftwork(shi)));
			}

			foreach ( var interval in dayIntervals )
			{
				for (int i = 0; i < 7; ++i)
				{
					// With a Sunday start, Monday (bit 0) moves to index 1 and Sunday (bit 6)
					// moves to index 0. For example, mask 0x41 fills lists 1 and 0.
					int index = i;
					if (sow == StartOfTheWeek.Sunday)
						index = (i == 6) ? 0 : i + 1;
					// Each set weekday bit adds one DayInterval, and bit 0x80 is carried over as
					// SkipHolidays.
					if ((interval.Day & (1 << i)) != 0)
						resultDaysIntervals[index].Add(new DayInterval(interval.BeginTime, interval.EndTime, (interval.Day & 0x80) != 0));
				}
			}
			return resultDaysIntervals;
		}
	}
}
