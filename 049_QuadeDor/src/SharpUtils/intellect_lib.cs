/*
 * Turns timezone data into Timezone objects, reading it either from a control-character delimited
 * string or from a Msg's named INTERVAL parameters. Each Timezone keeps weekday intervals,
 * shiftwork intervals and extended parameters, whose names come from
 * SprParser.Get().ExtTimeZoneParams. A weekday interval pairs a begin and end time with a day
 * bitmask: bit 0 is Monday through bit 6 Sunday, and bit 7 (0x80) is the skip-holidays flag. A
 * shiftwork interval instead repeats every Period days from a start date. IsActive tests the
 * current local time against both lists. ConvertToDays spreads the intervals over a seven-day
 * dictionary, and can first convert shiftwork into a weekday mask for the current week.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ITV.Misc;

namespace SharpUtils
{
    class ExtendedParamsDataInfo
    {
        internal readonly int ExParamsCount;

        protected ExtendedParamsDataInfo(int exParamsCount)
        {
            ExParamsCount = exParamsCount;
        }

        /// <summary>
        /// Builds the name "&lt;baseParamName&gt;_ex_params_count" (for example
        /// "x_ex_params_count") and throws ArgumentException if the message lacks it. Otherwise it
        /// returns its integer value wrapped in a new instance.
        /// </summary>
        internal static ExtendedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            const string FORMAT = "{0}_ex_params_count";

            string exParamParam = string.Format(FORMAT, baseParamName);

            if (!message.IsExists(exParamParam))
                throw new ArgumentException("MDL parser version too old!");

            int exParamCount = message.GetParamAsInt32(exParamParam);

            return new ExtendedParamsDataInfo(exParamCount);
        }
    }

    sealed class FixedParamsDataInfo : ExtendedParamsDataInfo
    {
        internal readonly int FixedParamsCount;

        private FixedParamsDataInfo(int fixedParamsCount, int exParamsCount)
            : base(exParamsCount)
        {
            FixedParamsCount = fixedParamsCount;
        }

        /// <summary>
        /// Reads both "&lt;base&gt;_params_count" and "&lt;base&gt;_ex_params_count" from the
        /// message. The existence check and its ArgumentException apply to the first of these
        /// names.
        /// </summary>
        internal static FixedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            const string FIXED_PARAMS_FORMAT = "{0}_params_count",
                EX_PARAMS_FORMAT = "{0}_ex_params_count";

            string fixedParam = string.Format(FIXED_PARAMS_FORMAT, baseParamName),
                exParamParam = string.Format(EX_PARAMS_FORMAT, baseParamName);

            if (!message.IsExists(fixedParam))
                throw new ArgumentException("MDL parser version too old!");

            int fixedParamCount = message.GetParamAsInt32(fixedParam);
            int exParamCount = message.GetParamAsInt32(exParamParam);

            return new FixedParamsDataInfo(fixedParamCount, exParamCount);
        }
    }

    /// <summary>
    /// These are single control characters used to split serialized strings. SEPARATOR1 to
    /// SEPARATOR3 hold the same values as the first three CII delimiters.
    /// </summary>
    static class SeparatorConfig
    {
        internal static readonly char CII_TYPE_DELIM = '\u0001';
        internal static readonly char CII_PARAM_NAME_DELIM = '\u0002';
        internal static readonly char CII_PARAM_NAMES_DELIM = '\u0003';
        internal static readonly char CII_PARAM_DELIM = '\u0004';
        internal static readonly char CII_INSTANCE_DELIM = '\u0005';

        internal static readonly char SEPARATOR1 = '\u0001';
        internal static readonly char SEPARATOR2 = '\u0002';
        internal static readonly char SEPARATOR3 = '\u0003';
    }

    internal sealed class Timezone
    {
        #region const

        /// <summary>
        /// A days field matching this pattern (flag 640 or 512, a four-digit-year date, and a
        /// period of one to three digits) is routed to ShiftworkInterval parsing. Any other days
        /// field is treated as a weekday bitmask.
        /// </summary>
        private static readonly string SHIFTWORK_DAYS_REGEX = "^(640|512),(\\d{2}).(\\d{2}).(\\d{4}),(\\d{1,3})$";
        /// <summary>
        /// Time strings carry no date, so DateTime.TryParseExact fills in the current date. Only
        /// TimeOfDay is later compared.
        /// </summary>
        private static readonly string[] TIME_FORMATS = { "HH:mm:ss", "H:mm" };
        private static readonly int DEFAULT_PARAMS_COUNT = 2; // 2 == timezone_num + timezone_param_delim

        #endregion

        internal readonly int Number;

        internal readonly IReadOnlyList<Interval> Intervals;
        internal readonly IReadOnlyList<ShiftworkInterval> ShiftworkIntervals;

        internal readonly IReadOnlyDictionary<string, string> ExtendedParams;

        private static bool isShiftworkInterval(string daysStr)
        {
            return daysStr != null && Regex.Match(daysStr, SHIFTWORK_DAYS_REGEX).Success;
        }

        private Timezone(int number, List<Interval> weekdayintervals,
            List<ShiftworkInterval> shiftworkIntervals, Dictionary<string, string> extendedParams)
        {
            Number = number;
            Intervals = weekdayintervals;
            ShiftworkIntervals = shiftworkIntervals;
            ExtendedParams = extendedParams;
        }

        /// <summary>
        /// Splits the string on SEPARATOR2. It fails if there are fewer than two parts or if the
        /// first part is not an integer timezone number. Interval triples whose parse fails are
        /// dropped silently, and the result is still true.
        /// </summary>
        internal static bool TryParse(string tzString, out Timezone destination)
        {
            destination = null;

            var splitTzParams = tzString.Split(SeparatorConfig.SEPARATOR2).ToList();

            int timezoneNumber;

            if (splitTzParams.Count < DEFAULT_PARAMS_COUNT || !int.TryParse(splitTzParams[0], out timezoneNumber))
                return false;

            Dictionary<string, string> extendedParams = new Dictionary<string, string>();

            // Each entry's Key is used as an int offset and its Value as the parameter name. The
            // values are read from position 2 + Key.
            var extendedParamsNames = SprParser.Get().ExtTimeZoneParams;

            if (extendedParamsNames.Count() > 0)
            {
                // The string must hold at least the two default parts plus one part per extended
                // name. If it does not, parsing fails before any index is read.
                if (splitTzParams.Count < extendedParamsNames.Count() + DEFAULT_PARAMS_COUNT) return false;

                foreach (var extendedParamName in extendedParamsNames)
                {
                    extendedParams[extendedParamName.Value] = splitTzParams[DEFAULT_PARAMS_COUNT + extendedParamName.Key];
                }

                // Removes as many entries as there are extended names, starting at index 1. The
                // interval triples that followed the extended values therefore start at index 2
                // again, which is where the loop below begins.
                splitTzParams.RemoveRange(1, extendedParamsNames.Count());
            }

            var shiftworksList = new List<ShiftworkInterval>();
            var intervalList = new List<Interval>();

            if (splitTzParams.Count != 1) // if tz consists only one param - it's 24/7 timezone, so skip parsing
            {
                // After the two leading parts, the rest must be whole triples of begin time, end
                // time and days. For example, 8 parts give triples at indexes 2–4 and 5–7, while 7
                // parts fail.
                if (splitTzParams.Count < 2 || (splitTzParams.Count - 2) % 3 != 0)
                    return false;

                // 2 - time_zone_num + time_zone_param_delim
                for (int i = 2; i + (3 - 2) < splitTzParams.Count; i += 3)
                {
                    // The third part of the triple (the days field) decides whether it is parsed
                    // as shiftwork or as a weekday interval.
                    if (isShiftworkInterval(splitTzParams[i + 2]))
                    {
                        ShiftworkInterval shiftworkInstance;

                        if (ShiftworkInterval.TryParse(splitTzParams[i], splitTzParams[i + 1], splitTzParams[i + 2], out shiftworkInstance))
                            shiftworksList.Add(shiftworkInstance);
                    }
                    else
                    {
                        Interval intervalInstance;

                        if (Interval.TryParse(splitTzParams[i], splitTzParams[i + 1], splitTzParams[i + 2], out intervalInstance))
                            intervalList.Add(intervalInstance);
                    }
                }
            }

            destination = new Timezone(timezoneNumber, intervalList, shiftworksList, extendedParams);

            return true;
        }

        /// <summary>
        /// The timezone number comes from "time_zone", and a non-integer value fails the parse. The
        /// interval count comes from "INTERVAL.days.count", and entry i is read from
        /// INTERVAL.time1.i, INTERVAL.time2.i and INTERVAL.days.i.
        /// </summary>
        internal static bool TryParse(Msg sprMessage, out Timezone destination)
        {
            int tzNum;

            if (!int.TryParse(sprMessage.GetParam("time_zone"), out tzNum))
            {
                destination = null;

                return false;
            }

            int intervalsCount = sprMessage.GetParamAsInt32("INTERVAL.days.count");

            var shiftworkList = new List<ShiftworkInterval>();
            var intervalList = new List<Interval>();

            for (int i = 0; i < intervalsCount; i++)
            {
                var time1Str = sprMessage.GetParam(string.Format("INTERVAL.time1.{0}", i));
                var time2Str = sprMessage.GetParam(string.Format("INTERVAL.time2.{0}", i));
                var daysStr = sprMessage.GetParam(string.Format("INTERVAL.days.{0}", i));

                if (isShiftworkInterval(daysStr))
                {
                    ShiftworkInterval shiftworkInstance;

                    if (ShiftworkInterval.TryParse(time1Str, time2Str, daysStr, out shiftworkInstance))
                        shiftworkList.Add(shiftworkInstance);
                }
                else
                {
                    Interval intervalInstance;

                    if (Interval.TryParse(time1Str, time2Str, daysStr, out intervalInstance))
                        intervalList.Add(intervalInstance);
                }
            }

            Dictionary<string, string> extendedParams = new Dictionary<string, string>();

            foreach (var extendedParamName in SprParser.Get().ExtTimeZoneParams)
            {
                // Here extended values are looked up in the message by their own name, not by
                // position as in the string overload.
                extendedParams[extendedParamName.Value] = sprMessage.GetParam(extendedParamName.Value);
            }

            destination = new Timezone(tzNum, intervalList, shiftworkList, extendedParams);

            return true;
        }

        internal bool IsActive
        {
            get
            {
                // DateTime.Now is read once, so both lists are tested against the same instant.
                var currentDateTime = DateTime.Now;

                return Intervals.Any((interval) => interval.Includes(currentDateTime))
                    || ShiftworkIntervals.Any(
                        (shiftworkInterval) => shiftworkInterval.Includes(currentDateTime));
            }
        }

        #region ConvertToDays
        internal enum StartOfTheWeek
        {
            Monday, Sunday
        }

        internal enum MergeMode
        {
            DoNotMerge, HolidaysMatter, SeparateHolidays
        }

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
        #endregion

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

            internal static bool TryParse(string strBeginTime, string strEndTime, string strDays, out Interval result)
            {
                int days;
                DateTime beginTime, endTime;

                if (DateTime.TryParseExact(strBeginTime, TIME_FORMATS, null, System.Globalization.DateTimeStyles.None, out beginTime) &&
                    DateTime.TryParseExact(strEndTime, TIME_FORMATS, null, System.Globalization.DateTimeStyles.None, out endTime) &&
                    int.TryParse(strDays, out days))
                {
                    result = new Interval(beginTime, endTime, days);

                    return true;
                }

                result = null;

                return false;
            }

            /// <summary>
            /// Compares times of day only, with both ends inclusive. When end is before begin, the
            /// range wraps past midnight. For example, 22:00–06:00 includes 23:30 and 05:00 but not
            /// 12:00.
            /// </summary>
            internal static bool IsDayIncludesDateTime(DateTime wantedDateTime, DateTime beginDateTime, DateTime endDateTime)
            {
                var wantedTime = wantedDateTime.TimeOfDay;
                var endTime = endDateTime.TimeOfDay;
                var beginTime = beginDateTime.TimeOfDay;

                return endTime >= beginTime ? (beginTime <= wantedTime && wantedTime <= endTime) :
                    (wantedTime >= beginTime || wantedTime <= endTime);
            }

            internal bool Includes(DateTime dateTime)
            {
                // Masks off the 0x80 holiday flag, leaving the seven day bits.
                var withoutHolidayDays = Day & 0x7f;

                // Rotates the Monday-first mask into DayOfWeek order, where Sunday is 0 and Monday
                // is 1. For example, Day 0x41 (Monday and Sunday) becomes 0x82 | 0x01 = 0x83. That
                // value has bit 1 (Monday) and bit 0 (Sunday) set. The stray bit 7 is never
                // tested, because DayOfWeek only goes up to 6.
                var daysToInclude = (withoutHolidayDays << 1) | (withoutHolidayDays >> 6);

                // The weekday tested is that of dateTime itself. The part of an overnight interval
                // that falls after midnight therefore counts only if the following day's bit is
                // also set.
                return (daysToInclude & (1 << ((byte)dateTime.DayOfWeek))) != 0 &&
                    IsDayIncludesDateTime(dateTime, BeginTime, EndTime);
            }

            /// <summary>
            /// Builds a weekday mask for the Monday-based week that contains sourceTime. For
            /// example, take a Tuesday start date 13 days before that Monday and a Period of 3. The
            /// day differences 15 (Wednesday) and 18 (Saturday) are divisible by 3, which gives
            /// bits 2 and 5, so the mask is 0x24. Bit 0x80 is added when SkipHolidays is set.
            /// </summary>
            internal static Interval FromShiftwork(ShiftworkInterval shiftworkInterval, DateTime sourceTime)
            {
                // Maps DayOfWeek to the mask's Monday-first index: Monday becomes 0 and Sunday
                // becomes 6. Subtracting that index steps back to this week's Monday.
                int calculatedDay = sourceTime.DayOfWeek == DayOfWeek.Sunday ? 6 : (int)sourceTime.DayOfWeek - 1;

                var startCalculateDate = sourceTime.AddDays(-calculatedDay);

                int convertedDays = shiftworkInterval.SkipHolidays ? 0x80 : 0;

                var it = startCalculateDate;

                for (int calculateDay = 0; calculateDay < 7; it = it.AddDays(1), calculateDay++)
                {
                    // Days of the week that fall before the shift's start date never get a bit.
                    if (it.Date < shiftworkInterval.StartDate.Date)
                        continue;

                    // A period of 0 means the shift happens once, on the start date only. The loop
                    // stops once that day is found.
                    if (shiftworkInterval.Period == 0)
                    {
                        if (it.Date == shiftworkInterval.StartDate.Date)
                        {
                            convertedDays |= (1 << calculateDay);

                            break;
                        }
                    }
                    else if (((it - shiftworkInterval.StartDate).Days % shiftworkInterval.Period) == 0)
                        convertedDays |= (1 << calculateDay);
                }

                return new Interval(shiftworkInterval.BeginDateTime, shiftworkInterval.EndDateTime, convertedDays);
            }

            /// <summary>
            /// Groups intervals by their exact BeginTime and EndTime DateTime values and ORs
            /// together the Day masks within each group. For example, two 09:00–18:00 intervals
            /// with masks 0x01 and 0x02 become one interval with mask 0x03, taking its times from
            /// the first interval in the group.
            /// </summary>
            internal static List<Interval> MergeByTime(List<Interval> source)
            {
                var result = source.ToLookup(x => new Tuple<DateTime, DateTime>(x.BeginTime, x.EndTime))
                    .Select(x =>
                    {
                        return x.Aggregate(0, (days, i) => days | i.Day, (ds) =>
                            new Interval(x.First().BeginTime, x.First().EndTime, ds));
                    });

                return result.ToList();
            }

            internal static Interval FromShiftwork(ShiftworkInterval shiftworkInterval)
            {
                return FromShiftwork(shiftworkInterval, DateTime.Now);
            }
        }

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

            internal ShiftworkInterval(DateTime startDate, DateTime beginDateTime, DateTime endDateTime,
                int period, bool skipHolidays)
            {
                StartDate = startDate;
                EndDateTime = endDateTime;
                BeginDateTime = beginDateTime;

                Period = period;
                SkipHolidays = skipHolidays;
            }

            /// <summary>
            /// The days field must split on commas into exactly three parts: flag, start date
            /// (dd.MM.yy or dd.MM.yyyy) and a non-negative period. SkipHolidays is true only when
            /// the flag is "640".
            /// </summary>
            internal static bool TryParse(string beginDateStr, string endDateStr,
                string daysDatePeriodStr, out ShiftworkInterval result)
            {
                var daysDateNPeriodStr = daysDatePeriodStr.Split(',');

                if (daysDateNPeriodStr.Length != 3)
                {
                    result = null;
                    return false;
                }

                int period;
                DateTime startDateTime, beginTime, endTime;

                if (int.TryParse(daysDateNPeriodStr[2], out period) && period >= 0 &&
                    DateTime.TryParseExact(daysDateNPeriodStr[1], new string[] { DATE_FORMAT, LONG_DATE_FORMAT },
                        null, System.Globalization.DateTimeStyles.None, out startDateTime) &&
                    DateTime.TryParseExact(beginDateStr, TIME_FORMATS, null,
                        System.Globalization.DateTimeStyles.None, out beginTime) &&
                    DateTime.TryParseExact(endDateStr, TIME_FORMATS, null,
                        System.Globalization.DateTimeStyles.None, out endTime))
                {
                    result = new ShiftworkInterval(startDateTime, beginTime, endTime, period,
                        daysDateNPeriodStr[0] == HOLIDAY_FLAG);

                    return true;
                }

                result = null;

                return false;
            }

            /// <summary>
            /// Rejects any moment before StartDate. After that, the day must be StartDate's day
            /// when Period is 0, or a whole multiple of Period days after StartDate. The
            /// time-of-day window is then checked in the same way as for weekday intervals.
            /// </summary>
            internal bool Includes(DateTime dateTime)
            {
                if (dateTime < StartDate)
                    return false;

                bool dayContainsInPeriod = Period == 0 ? dateTime.Date == StartDate.Date :
                    ((dateTime - StartDate).Days % Period) == 0;

                return dayContainsInPeriod && Interval.IsDayIncludesDateTime(dateTime, BeginDateTime, EndDateTime);
            }
        }

        #region ConvertToDays

        /// <summary>
        /// Returns keys 0–6, and each key is always present, even with an empty list. workingList
        /// is a copy, so Intervals itself is left unchanged. Shiftwork is converted against the
        /// week of DateTime.Now.
        /// </summary>
        internal Dictionary<int, List<DayInterval>> ConvertToDays(StartOfTheWeek sow, MergeMode mergeMode, bool withShiftwork = false)
        {
            var result = Enumerable.Range(0, 7).ToDictionary(k => k, v => new List<DayInterval>());

            var workingList = new List<Interval>(Intervals);

            if (withShiftwork)
                workingList.AddRange(ShiftworkIntervals.Select(shi => Interval.FromShiftwork(shi)));

            foreach (var interval in workingList)
            {
                for (int itDay = 0; itDay < 7; itDay++)
                {
                    int actualDay = itDay;

                    // если конвертируем в понедельник первым => как есть
                    // если в воскресенье первым - то поворачиваем массив (sun == 7 > mon == 1 > ...)
                    if (sow == StartOfTheWeek.Sunday)
                    {
                        actualDay = itDay == 6 ? 0 : itDay + 1;
                    }

                    // Bits are always read in Monday-first order. With a Sunday-first week, Monday
                    // (bit 0) lands on key 1 and Sunday (bit 6) on key 0. One DayInterval is added
                    // for each set bit, and it carries the 0x80 holiday flag.
                    var dayFlag = 1 << itDay;

                    if ((interval.Day & dayFlag) == 0)
                        continue;

                    result[actualDay].Add(
                        new DayInterval(interval.BeginTime, interval.EndTime, (interval.Day & 0x80) != 0));
                }
            }

            return result;
        }

        #endregion
    }
}
