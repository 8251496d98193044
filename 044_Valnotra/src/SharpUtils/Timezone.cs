/*
 * Models a time zone as two kinds of interval, parsed from a delimited text record or from a
 * message. Weekly intervals are a time-of-day window plus a day bit mask; shiftwork intervals
 * repeat every N days from a start date. The days field picks the kind: text matching
 * SHIFTWORK_DAYS_REGEX becomes a ShiftworkInterval, and anything else is parsed as an integer
 * mask. In the mask, bit 0 is Monday through bit 6 for Sunday, and bit 7 (128) is a holiday flag.
 * IsActive tests both lists against DateTime.Now, while ConvertToDays flattens intervals into
 * per-weekday lists.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using ITV.Misc;

namespace SharpUtils
{
    sealed class Timezone
    {
        internal readonly int Number;
        internal readonly IReadOnlyList<Interval> Intervals;
        internal readonly IReadOnlyList<ShiftworkInterval> ShiftworkIntervals;
        internal readonly IReadOnlyDictionary<string, string> ExtendedParams;

        internal enum StartOfTheWeek
        {
            Monday,
            Sunday
        }

        internal enum MergeMode
        {
            DoNotMerge,
            HolidaysMatter,
            SeparateHolidays
        }

        /// <summary>
        /// Matches a flag of 640 or 512, a start date of two, two and four digits, and a period of
        /// one to three digits, all separated by commas.
        /// </summary>
        static readonly string SHIFTWORK_DAYS_REGEX = @"^(640|512),(\d{2}).(\d{2}).(\d{4}),(\d{1,3})$";
        static readonly string[] TIME_FORMATS = { "HH:mm:ss", "H:mm" };
        static readonly int DEFAULT_PARAMS_COUNT = 2;

        /// <summary>
        /// A null days value counts as a weekly interval, which then fails integer parsing and is
        /// dropped.
        /// </summary>
        static bool isShiftworkInterval(string daysStr)
        {
            return daysStr != null ? Regex.Match(daysStr, SHIFTWORK_DAYS_REGEX).Success : false;
        }

        Timezone(int number, List<Interval> weekdayintervals, List<ShiftworkInterval> shiftworkIntervals, Dictionary<string, string> extendedParams)
        {
            Number = number;
            Intervals = weekdayintervals;
            ShiftworkIntervals = shiftworkIntervals;
            ExtendedParams = extendedParams;
        }

        /// <summary>
        /// Field 0 is the zone number. After the extra fields are removed, interval triples of
        /// begin time, end time and days start at index 2, and index 1 is not read. A list of
        /// exactly one field means a zone with no intervals. Otherwise the count must be 2 plus a
        /// multiple of 3, so 8 fields give triples at indexes 2 and 5.
        /// </summary>
        internal static bool TryParse(string tzString, out Timezone destination)
        {
            destination = null;
            var tzparams = tzString.Split(SeparatorConfig.SEPARATOR2).ToList();
            int number;
            if (tzparams.Count < DEFAULT_PARAMS_COUNT)
                return false;
            if (!int.TryParse(tzparams[0], out number))
                return false;

            var exParams = new Dictionary<string, string>();
            var exParamsCount = SprParser.Get().ExtTimeZoneParams.Count();
            if (exParamsCount > 0)
            {
                if (tzparams.Count < exParamsCount + DEFAULT_PARAMS_COUNT)
                    return false;
                foreach (var edKvp in SprParser.Get().ExtTimeZoneParams)
                    exParams[edKvp.Value] = tzparams[DEFAULT_PARAMS_COUNT + edKvp.Key];
                tzparams.RemoveRange(1, exParamsCount); // число в начале + ext params
            }

            var shiftworkintervals = new List<ShiftworkInterval>();
            var weekdayintervals = new List<Interval>();

            if (tzparams.Count != 1)
            {
                if (tzparams.Count < 2 || (tzparams.Count - 2) % 3 != 0)
                    return false;
                for (var i = 2; i + 3 - 2 < tzparams.Count; i = i + 3)
                {
                    // Triples that fail to parse are skipped; only the layout check above fails
                    // the whole record.
                    if (isShiftworkInterval(tzparams[i + 2]))
                    {
                        ShiftworkInterval si;
                        if (ShiftworkInterval.TryParse(tzparams[i], tzparams[i + 1], tzparams[i + 2], out si))
                            shiftworkintervals.Add(si);
                    }
                    else
                    {
                        Interval itval;
                        if (Interval.TryParse(tzparams[i], tzparams[i + 1], tzparams[i + 2], out itval))
                            weekdayintervals.Add(itval);
                    }
                }
            }

            destination = new Timezone(number, weekdayintervals, shiftworkintervals, exParams);

            return true;
        }

        /// <summary>
        /// Reads INTERVAL.time1, INTERVAL.time2 and INTERVAL.days for each index below
        /// INTERVAL.days.count and sorts them with the same shiftwork test. Bad intervals are
        /// skipped.
        /// </summary>
        internal static bool TryParse(Msg sprMessage, out Timezone destination)
        {
            int number;
            if (!int.TryParse(sprMessage.GetParam("time_zone"), out number))
            {
                destination = null;
                return false;
            }
            var intervalsCount = sprMessage.GetParamAsInt32("INTERVAL.days.count");

            var shiftworkintervals = new List<ShiftworkInterval>();
            var weekdayintervals = new List<Interval>();
            for (var i = 0; i < intervalsCount; i++)
            {
                var beginTime = sprMessage.GetParam(string.Format("INTERVAL.time1.{0}", i));
                var endTime = sprMessage.GetParam(string.Format("INTERVAL.time2.{0}", i));
                var days = sprMessage.GetParam(string.Format("INTERVAL.days.{0}", i));
                if (isShiftworkInterval(days))
                {
                    ShiftworkInterval si;
                    if (ShiftworkInterval.TryParse(beginTime, endTime, days, out si))
                        shiftworkintervals.Add(si);
                }
                else
                {
                    Interval freeitval;
                    if (Interval.TryParse(beginTime, endTime, days, out freeitval))
                        weekdayintervals.Add(freeitval);
                }
            }

            var exParams = new Dictionary<string, string>();
            foreach (var edKvp in SprParser.Get().ExtTimeZoneParams)
                exParams[edKvp.Value] = sprMessage.GetParam(edKvp.Value);

            destination = new Timezone(number, weekdayintervals, shiftworkintervals, exParams);

            return true;
        }

        /// <summary>
        /// One day's window as returned by ConvertToDays; SkipHolidays mirrors bit 7 of the source
        /// mask.
        /// </summary>
        internal class DayInterval
        {
            internal readonly DateTime BeginTime;
            internal readonly DateTime EndTime;
            internal readonly bool SkipHolidays;

            internal DayInterval(DateTime beginTime, DateTime endTime, bool skipHolidays)
            {
                this.BeginTime = beginTime;
                this.EndTime = endTime;
                this.SkipHolidays = skipHolidays;
            }
        }


        internal class Interval
        {
            internal readonly int Day;
            internal readonly DateTime EndTime;
            internal readonly DateTime BeginTime;

            private Interval()
            {
            }

            private Interval(DateTime beginTime, DateTime endTime, int days)
            {
                Day = days;
                EndTime = endTime;
                BeginTime = beginTime;
            }

            /// <summary>
            /// All three parts must parse or no interval is produced. The null format provider
            /// means the current culture is used.
            /// </summary>
            internal static bool TryParse(
                string strBeginTime, 
                string strEndTime, 
                string strDays, 
                out Interval result)
            {
                int days;
                DateTime beginTime;
                DateTime endTime;
                if (
                    DateTime.TryParseExact(strBeginTime, TIME_FORMATS, null, System.Globalization.DateTimeStyles.None, out beginTime) &&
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
            /// Compares only the time of day, and both ends are inclusive. When the end is earlier
            /// than the start, the window wraps past midnight: 22:00 to 06:00 includes 23:00 and
            /// 05:00 but not 12:00.
            /// </summary>
            internal static bool IsDayIncludesDateTime(DateTime wantedDateTime, DateTime beginDateTime, DateTime endDateTime)
            {
                var wantedTime = wantedDateTime.TimeOfDay;
                var endTime = endDateTime.TimeOfDay;
                var startTime = beginDateTime.TimeOfDay;
                return endTime >= startTime ? startTime <= wantedTime && wantedTime <= endTime : wantedTime >= startTime || wantedTime <= endTime;
            }

            internal bool Includes(DateTime dateTime)
            {
                // Masking drops the holiday bit. The rotation moves Monday-based bits onto
                // DayOfWeek numbering, where Sunday is 0. Day 1 (Monday) becomes 2, matching 1 <<
                // Monday, and Day 64 (Sunday) becomes 1, matching 1 << Sunday. The weekday tested
                // is that of dateTime itself, including for the after-midnight part of a wrapping
                // window.
                var day = Day & 127;
                var sevendays = day << 1 | day >> 6;
                return ((sevendays & (1 << (byte)dateTime.DayOfWeek)) != 0) && IsDayIncludesDateTime(dateTime, BeginTime, EndTime);
            }

            /// <summary>
            /// Builds a mask for the Monday-to-Sunday week containing sourceTime. A day on or after
            /// StartDate sets bit n (0 = Monday) when its whole-day distance from StartDate divides
            /// by Period; Period 0 sets only StartDate's own day. For example, with StartDate on
            /// the previous week's Tuesday and Period 4, this Wednesday (8 days) and Sunday (12
            /// days) match. That gives 4 | 64 = 68, plus 128 when SkipHolidays is set.
            /// </summary>
            internal static Interval FromShiftwork(ShiftworkInterval shiftworkInterval, DateTime sourceTime)
            {
                var dayNumber = (int)sourceTime.DayOfWeek == 0 ? 6 : (int)sourceTime.DayOfWeek - 1; // sunday correction
                var day = sourceTime.AddDays(-dayNumber);// monday
                var days = shiftworkInterval.SkipHolidays ? 128 : 0;
                for (var n = 0; n < 7; n++)
                {
                    if (day.Date >= shiftworkInterval.StartDate.Date)
                    {
                        if (shiftworkInterval.Period == 0)
                        {
                            if (day.Date == shiftworkInterval.StartDate.Date)
                            {
                                days |= (1 << n);
                                break;
                            }
                        }
                        else
                        {
                            if (((TimeSpan)day.Subtract(shiftworkInterval.StartDate)).Days % shiftworkInterval.Period == 0)
                                days |= (1 << n);
                        }
                    }
                    day = day.AddDays(1);
                }
                return new Interval(shiftworkInterval.BeginDateTime, shiftworkInterval.EndDateTime, days);
            }

            /// <summary>
            /// Groups intervals whose BeginTime and EndTime are equal, date parts included, and ORs
            /// their masks. Masks 1 and 4 with the same window become one interval with mask 5.
            /// </summary>
            internal static List<Interval> MergeByTime(List<Interval> source)
            {
                return source.ToLookup(x => Tuple.Create(x.BeginTime, x.EndTime))
                    .Select(x => x.Aggregate(0, (days, i) => days | i.Day, ds => new Interval(x.First().BeginTime, x.First().EndTime, ds)))
                    .ToList();
            }

            /// <summary>
            /// Uses the current local time, so the mask describes the current week only.
            /// </summary>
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

            static readonly string HOLIDAY_FLAG = "640";
            static readonly string DATE_FORMAT = "dd.MM.yy";
            static readonly string LONG_DATE_FORMAT = "dd.MM.yyyy";

            private ShiftworkInterval()
            {
            }

            internal ShiftworkInterval(DateTime startDate, DateTime beginDateTime, DateTime endDateTime, int period, bool skipHolidays)
            {
                StartDate = startDate;
                EndDateTime = endDateTime;
                BeginDateTime = beginDateTime;
                Period = period;
                SkipHolidays = skipHolidays;
            }

            /// <summary>
            /// The days text is a flag, a start date and a period, separated by commas.
            /// SkipHolidays is set when the flag is 640. The start date may have a two- or
            /// four-digit year, and a negative period fails the parse.
            /// </summary>
            internal static bool TryParse(
                string beginDateStr, 
                string endDateStr, 
                string daysDatePeriodStr, 
                out ShiftworkInterval result)
            {
                var splitStr = daysDatePeriodStr.Split(',');
                if (splitStr.Length != 3)
                {
                    result = null;
                    return false;
                }
                Int32 period;
                DateTime startDate;
                DateTime beginDateTime;
                DateTime endDateTime;
                if (
                    Int32.TryParse(splitStr[2], out period) && period >= 0 &&
                    DateTime.TryParseExact(splitStr[1], new [] { DATE_FORMAT, LONG_DATE_FORMAT }, null, System.Globalization.DateTimeStyles.None, out startDate) &&
                    DateTime.TryParseExact(beginDateStr, TIME_FORMATS, null, System.Globalization.DateTimeStyles.None, out beginDateTime) &&
                    DateTime.TryParseExact(endDateStr, TIME_FORMATS, null, System.Globalization.DateTimeStyles.None, out endDateTime))
                {
                    result = new ShiftworkInterval(startDate, beginDateTime, endDateTime, period, splitStr[0] == HOLIDAY_FLAG);
                    return true;
                }
                result = null;
                return false;
            }

            /// <summary>
            /// Nothing before StartDate matches. Period 0 matches only the start date itself;
            /// otherwise a day matches when its whole-day distance from StartDate divides by
            /// Period. With Period 3, the start day and every third day after it qualify. The
            /// time-of-day window must match as well.
            /// </summary>
            internal bool Includes(DateTime dateTime)
            {
                if (dateTime < StartDate)
                    return false;

                return ((Period == 0) 
                            ? dateTime.Date == StartDate.Date 
                            : (((TimeSpan)(dateTime.Subtract(StartDate))).Days % Period == 0) ) 
                       && Interval.IsDayIncludesDateTime(dateTime, BeginDateTime, EndDateTime);
            }
        }
        /// <summary>
        /// Recomputed on each read from the local clock; true if any weekly or shiftwork interval
        /// includes the current moment.
        /// </summary>
        internal bool IsActive
        {
            get
            {
                var currentDateTime = DateTime.Now;
                return Intervals.Any(interval => interval.Includes(currentDateTime)) 
                       || ShiftworkIntervals.Any(shiftworkInterval => shiftworkInterval.Includes(currentDateTime));
            }
        }
        /// <summary>
        /// Returns keys 0 to 6, each present even when empty. With a Monday start, key j is mask
        /// bit j. With a Sunday start, bits shift by one, so Sunday (bit 6) becomes key 0 and
        /// Monday becomes key 1. Shiftwork intervals are added, for the current week, only when
        /// withShiftwork is set.
        /// </summary>
        internal Dictionary<Int32, List<DayInterval>> ConvertToDays(StartOfTheWeek sow, MergeMode mergeMode, Boolean withShiftwork = false)
        {
            var result = Enumerable.Range(0, 7).ToDictionary(k => k, v => new List<DayInterval>());
            var intervals = new List<Interval>(Intervals);
            if (withShiftwork)
                intervals.AddRange(ShiftworkIntervals.Select(shi => Interval.FromShiftwork(shi)));
            foreach (var interval in intervals)
            {
                for (var j = 0; j < 7; j++)
                {
                    var shiftedDay = j;
                    if (sow == StartOfTheWeek.Sunday)
                        shiftedDay = j == 6 ? 0 : j + 1;
                    // Only bits 0 to 6 are tested here. Bit 7 becomes SkipHolidays on every
                    // DayInterval built from that mask: mask 0x81 with a Sunday start adds one
                    // entry to key 1 with SkipHolidays true.
                    if ((interval.Day & (1 << j)) != 0)
                        result[shiftedDay].Add(new DayInterval(interval.BeginTime, interval.EndTime, (interval.Day & 0x80) != 0));
                }
            }
            return result;
        }
    }
}
