/*
 * Parses time-zone schedules from a separator-split string or a named-field message into two kinds
 * of intervals. Weekly intervals are a time-of-day window on the days set in a bitmask; shift-work
 * intervals are a window repeating every Period days from a start date. Each interval's days field
 * picks its kind by matching SHIFTWORK_DAYS_REGEX, and an interval that fails to parse is dropped
 * without failing the time zone. IsActive tests the current local time against both lists.
 * ConvertToDays spreads the weekly intervals into per-weekday lists, optionally adding shift-work
 * ones projected onto the current week.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ITV.Misc;

namespace SharpUtils
{
    internal sealed class Timezone
    {
        /// <summary>
        /// One window on one weekday as produced by ConvertToDays; SkipHolidays copies bit 128 of
        /// the source interval's day mask.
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
        /// Weekly interval: Day is a bitmask with Monday in bit 0 through Sunday in bit 6, plus 128
        /// as the holiday flag. Time-window checks compare only the time-of-day parts of BeginTime
        /// and EndTime.
        /// </summary>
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
            /// Both times must match TIME_FORMATS exactly and the days field must be an integer;
            /// its value is not range-checked.
            /// </summary>
            internal static bool TryParse(string strBeginTime, string strEndTime, string strDays, out Interval result)
            {
                int days;
                DateTime bDate, eDate;

                if (DateTime.TryParseExact(strBeginTime, TIME_FORMATS, null, DateTimeStyles.None, out bDate) &&
                    DateTime.TryParseExact(strEndTime, TIME_FORMATS, null, DateTimeStyles.None, out eDate) &&
                    int.TryParse(strDays, out days))
                {
                    result = new Interval(bDate, eDate, days);
                    return true;
                }

                result = null;
                return false;
            }

            internal static bool IsDayIncludesDateTime(DateTime wantedDateTime, DateTime beginDateTime, DateTime endDateTime)
            {
                // special cases
                //  1) ignore seconds => TimeOfDay
                //  2) endTime < beginTime => like 22:00-8:00
                TimeSpan wantedTimeSpan = wantedDateTime.TimeOfDay;
                TimeSpan endTime = endDateTime.TimeOfDay;
                TimeSpan beginTime = beginDateTime.TimeOfDay;
                // Both bounds are inclusive. Example: 20:00-06:00 matches 21:15 and 06:00 but not
                // 12:00, and 09:00-18:00 matches 18:00 itself. Equal bounds take the second branch
                // and match only that exact time of day.
                if (endTime < beginTime)
                    return beginTime <= wantedTimeSpan || wantedTimeSpan <= endTime;
                else
                    return beginTime <= wantedTimeSpan && wantedTimeSpan <= endTime;
            }

            internal bool Includes(DateTime dateTime)
            {
                // The holiday bit is masked off, then the seven day bits are rotated left by one
                // to line up with DayOfWeek, where Sunday is 0 and Monday 1. Example: Day 65
                // (Monday and Sunday) gives 130 | 1 = 131, setting bit 0 (Sunday) and bit 1
                // (Monday); bit 7 matches no DayOfWeek.
                int temp = Day & 0x7F;
                int days = (temp << 1) | (temp >> 6);
                return ((days & (1 << ((byte)dateTime.DayOfWeek))) != 0)
                       && IsDayIncludesDateTime(dateTime, BeginTime, EndTime);
            }

            internal static Interval FromShiftwork(ShiftworkInterval shiftworkInterval, DateTime sourceTime)
            {
                //      Monday    1
                //      Tuesday   2
                //      Wednesday 4
                //      Thursday  8
                //      Friday    16
                //      Saturday  32
                //      Sunday    64
                //      Holiday   128 
                int daysindex = sourceTime.DayOfWeek == DayOfWeek.Sunday ? 6 : (int)sourceTime.DayOfWeek - 1;
                // daysindex runs from 0 for Monday to 6 for Sunday, so this is the Monday of
                // sourceTime's week, keeping sourceTime's time of day.
                DateTime currentWeekFirstDay = sourceTime.AddDays( -daysindex );

                // Builds the mask for that Monday-to-Sunday week. Day i gets bit i when it falls
                // on or after StartDate and its whole-day distance from StartDate is a multiple of
                // Period; with Period 0, only StartDate itself qualifies. Example: StartDate on
                // this week's Monday with Period 2 sets Monday, Wednesday, Friday and Sunday: 1 +
                // 4 + 16 + 64 = 85, plus 128 if SkipHolidays.
                int days = shiftworkInterval.SkipHolidays ? 128 : 0;

                var currentDay = currentWeekFirstDay;
                for (var i = 0; i < 7; i++, currentDay = currentDay.AddDays(1))
                {
                    if (currentDay.Date >= shiftworkInterval.StartDate.Date)
                    {
                        if (shiftworkInterval.Period == 0)
                        {
                            if (currentDay.Date != shiftworkInterval.StartDate.Date)
                                continue;

                            days |= 1 << i;
                            break;
                        }

                        if (((currentDay - shiftworkInterval.StartDate).Days % shiftworkInterval.Period) == 0)
                            days |= 1 << i;
                    }

                }
                return new Interval(shiftworkInterval.BeginDateTime, shiftworkInterval.EndDateTime, days);
            }

            /// <summary>
            /// Groups intervals with identical BeginTime and EndTime values and ORs their day
            /// masks. Example: Monday 09:00-18:00 (1) and Tuesday 09:00-18:00 (2) become one
            /// interval with Day 3, while a differing end time keeps them separate.
            /// </summary>
            internal static List<Interval> MergeByTime(List<Interval> source)
            {
                return source.ToLookup(x => Tuple.Create(x.BeginTime, x.EndTime))
                    .Select(x => x.Aggregate(0, (days, i) => days | i.Day,
                        ds => new Interval(x.First().BeginTime, x.First().EndTime, ds))).ToList();
            }

            /// <summary>
            /// Projects onto the week containing the current local time.
            /// </summary>
            internal static Interval FromShiftwork(ShiftworkInterval shiftworkInterval)
            {
                return FromShiftwork(shiftworkInterval, DateTime.Now);
            }
        }

        /// <summary>
        /// Shift-work interval: the time window applies on StartDate and then every Period days;
        /// Period 0 means StartDate only.
        /// </summary>
        internal class ShiftworkInterval
        {
            internal readonly int Period;
            internal readonly bool SkipHolidays;
            internal readonly DateTime StartDate;
            internal readonly DateTime EndDateTime;
            internal readonly DateTime BeginDateTime;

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

            private static readonly string HOLIDAY_FLAG = "640";
            private static readonly string DATE_FORMAT = "dd.MM.yy";
            private static readonly string LONG_DATE_FORMAT = "dd.MM.yyyy";

            /// <summary>
            /// Expects daysDatePeriodStr as three comma-separated fields: a flag, a start date in
            /// dd.MM.yy or dd.MM.yyyy, and a non-negative period. SkipHolidays is set only when the
            /// flag equals HOLIDAY_FLAG.
            /// </summary>
            internal static bool TryParse(string beginDateStr, string endDateStr, string daysDatePeriodStr, out ShiftworkInterval result)
            {
                string[] datesPeriodArray = daysDatePeriodStr.Split(',');
                if (datesPeriodArray.Length != 3)
                {
                    result = null;
                    return false;
                }

                int period;
                DateTime startDate, bDate, eDate;

                if (int.TryParse(datesPeriodArray[2], out period) && period >= 0 &&
                    DateTime.TryParseExact(datesPeriodArray[1], new[] { DATE_FORMAT, LONG_DATE_FORMAT }, null, DateTimeStyles.None, out startDate) &&
                    DateTime.TryParseExact(beginDateStr, TIME_FORMATS, null, DateTimeStyles.None, out bDate) &&
                    DateTime.TryParseExact(endDateStr, TIME_FORMATS, null, DateTimeStyles.None, out eDate))
                {
                    result = new ShiftworkInterval(startDate, bDate, eDate, period, datesPeriodArray[0] == HOLIDAY_FLAG);
                    return true;
                }

                result = null;
                return false;
            }

            internal bool Includes(DateTime dateTime)
            {
                // Rejecting times before StartDate also keeps the day count in the modulo below
                // non-negative.
                if (dateTime < StartDate)
                    return false;

                bool passesPeriod = this.Period == 0 ? dateTime.Date == StartDate.Date
                                                     : ((dateTime - StartDate).Days % Period) == 0;

                // The period test uses dateTime's own date. So for a window crossing midnight such
                // as 22:00-06:00, 23:00 and 05:00 on a shift day both match, but 05:00 on the
                // following day matches only if that day is also a shift day.
                return passesPeriod && Interval.IsDayIncludesDateTime(dateTime, BeginDateTime, EndDateTime);
            }
        }

        /// <summary>
        /// Chooses which weekday ConvertToDays puts under key 0.
        /// </summary>
        internal enum StartOfTheWeek
        {
            Monday = 0,
            Sunday = 1
        }

        internal enum MergeMode
        {
            DoNotMerge = 0,
            HolidaysMatter,
            SeparateHolidays
        }


        /// <summary>
        /// A days field matching this pattern is parsed as a shift-work interval: a 640 or 512
        /// flag, a date with a four-digit year, and a period of up to three digits. Anything else
        /// is parsed as a weekly bitmask.
        /// </summary>
        private static readonly string SHIFTWORK_DAYS_REGEX = @"^(640|512),(\d{2}).(\d{2}).(\d{4}),(\d{1,3})$";

        /// <summary>
        /// Parsed with a null provider, so the current culture applies; IsDayIncludesDateTime then
        /// uses only the time of day of the result.
        /// </summary>
        private static readonly string[] TIME_FORMATS = new[] { "HH:mm:ss", "H:mm" };


        /// <summary>
        /// The time zone number and the pause field that precede the intervals.
        /// </summary>
        private static readonly int DEFAULT_PARAMS_COUNT = 2;

        internal readonly int Number;
        internal readonly IReadOnlyList<Interval> Intervals;
        internal readonly IReadOnlyList<ShiftworkInterval> ShiftworkIntervals;
        internal readonly IReadOnlyDictionary<string, string> ExtendedParams;

        private static bool isShiftworkInterval(string daysStr)
        {
            return (daysStr != null) && Regex.Match(daysStr, SHIFTWORK_DAYS_REGEX).Success;
        }

        private Timezone(int number,
                         List<Interval> weekdayintervals,
                         List<ShiftworkInterval> shiftworkIntervals,
                         Dictionary<string, string> extendedParams)
        {
            Number = number;
            Intervals = weekdayintervals;
            ShiftworkIntervals = shiftworkIntervals;
            ExtendedParams = extendedParams;
        }

        /// <summary>
        /// String form: number, pause, then triplets of begin time, end time and days. Extended
        /// values are read from field 2+Key. Then as many fields as there are extended entries are
        /// removed after the number, leaving the triplets to be checked from index 2.
        /// </summary>
        internal static bool TryParse(string tzString, out Timezone destination)
        {
            destination = null;

            var timezoneParamsList = tzString.Split(SeparatorConfig.SEPARATOR2).ToList();

            int tzNumber;
            if (timezoneParamsList.Count < DEFAULT_PARAMS_COUNT || !int.TryParse(timezoneParamsList[0], out tzNumber))
            {
                return false;
            }

            var timezoneExParams = new Dictionary<string, string>();

            var timezoneExtendedParams = SprParser.Get().ExtTimeZoneParams;

            if (timezoneExtendedParams.Count() > 0)
            {
                if (timezoneParamsList.Count < (timezoneExtendedParams.Count() + DEFAULT_PARAMS_COUNT))
                    return false;

                foreach (var param in timezoneExtendedParams)
                {
                    timezoneExParams[param.Value] = timezoneParamsList[DEFAULT_PARAMS_COUNT + param.Key];
                }

                timezoneParamsList.RemoveRange(1, timezoneExtendedParams.Count());
            }

            var shiftworkIntervals = new List<ShiftworkInterval>();
            var intervals = new List<Interval>();

            // A record reduced to just the number yields a time zone with no intervals, which
            // IsActive always reports as inactive.
            if (timezoneParamsList.Count != 1)
            {
                // перед параметрами интервалов в тайм-зоне стоит время паузы.
                // проверяем, что кол-во параметров интервалов кратно трём
                if (timezoneParamsList.Count < 2 || ((timezoneParamsList.Count - 2) % 3) != 0)
                    return false;

                // первые два параметра - номер тайм-зоны и пауза
                for (int i = 2; (i + 3 - 2) < timezoneParamsList.Count; i += 3)
                {
                    // Example: 8 fields give triplets at 2 and 5, since the loop stops once i + 1
                    // reaches Count. Each triplet is classified by its days field, and one that
                    // fails to parse is skipped while the time zone still parses.
                    if (isShiftworkInterval(timezoneParamsList[i + 2]))
                    {
                        ShiftworkInterval shInterval;
                        if (ShiftworkInterval.TryParse(timezoneParamsList[i], timezoneParamsList[i + 1], timezoneParamsList[i + 2], out shInterval))
                        {
                            shiftworkIntervals.Add(shInterval);
                        }
                    }
                    else
                    {
                        Interval interval;
                        if (Interval.TryParse(timezoneParamsList[i], timezoneParamsList[i + 1], timezoneParamsList[i + 2], out interval))
                            intervals.Add(interval);
                    }
                }

            }

            destination = new Timezone(tzNumber, intervals, shiftworkIntervals, timezoneExParams);
            return true;
        }

        /// <summary>
        /// Message form: intervals come from the indexed parameters INTERVAL.time1.i,
        /// INTERVAL.time2.i and INTERVAL.days.i, counted by INTERVAL.days.count. Extended values
        /// are read by name.
        /// </summary>
        internal static bool TryParse(Msg sprMessage, out Timezone destination)
        {
            int tzNumber;
            if (!int.TryParse(sprMessage.GetParam("time_zone"), out tzNumber))
            {
                destination = null;
                return false;
            }

            var intervalQuantity = sprMessage.GetParamAsInt32("INTERVAL.days.count");

            var shiftworkIntervals = new List<ShiftworkInterval>();
            var intervals = new List<Interval>();

            for (int index = 0; index < intervalQuantity; index++)
            {
                var beginTime = sprMessage.GetParam(string.Format("INTERVAL.time1.{0}", index));
                var endTime = sprMessage.GetParam(string.Format("INTERVAL.time2.{0}", index));
                var dayFlags = sprMessage.GetParam(string.Format("INTERVAL.days.{0}", index));

                if (isShiftworkInterval(dayFlags))
                {
                    ShiftworkInterval shInterval;
                    if (ShiftworkInterval.TryParse(beginTime, endTime, dayFlags, out shInterval))
                    {
                        shiftworkIntervals.Add(shInterval);
                    }
                }
                else
                {
                    Interval interval;
                    if (Interval.TryParse(beginTime, endTime, dayFlags, out interval))
                        intervals.Add(interval);
                }
            }

            var timezoneExParams = new Dictionary<string, string>();

            foreach (var param in SprParser.Get().ExtTimeZoneParams)
            {
                timezoneExParams[param.Value] = sprMessage.GetParam(param.Value);
            }

            destination = new Timezone(tzNumber, intervals, shiftworkIntervals, timezoneExParams);
            return true;
        }

        /// <summary>
        /// Evaluated against DateTime.Now on every read. Weekly intervals ignore the holiday bit,
        /// and shift-work intervals ignore SkipHolidays.
        /// </summary>
        internal bool IsActive
        {
            get
            {
                var currentDateTime = DateTime.Now;
                return (Intervals.Any(interval => interval.Includes(currentDateTime)) ||
                        ShiftworkIntervals.Any(shiftworkInterval => shiftworkInterval.Includes(currentDateTime)));
            }
        }

        /// <summary>
        /// Returns keys 0 to 6, each holding the windows of every interval whose day bit is set.
        /// With a Monday start, bit i goes to key i; with a Sunday start, Sunday moves to key 0 and
        /// every other day shifts up by one. Example: Day 64 lands in key 6 or key 0, and Day 3
        /// lands in keys 0 and 1, or 1 and 2.
        /// </summary>
        internal Dictionary<int, List<DayInterval>> ConvertToDays(StartOfTheWeek sow, MergeMode mergeMode, bool withShiftwork = false)
        {
            var days = Enumerable.Range(0, 7).ToDictionary(k => k, v => new List<DayInterval>());

            // Copied so that adding shift-work intervals, projected onto the current week and thus
            // dependent on when this runs, leaves Intervals unchanged.
            var sourceIntervals = new List<Interval>(Intervals);

            if (withShiftwork)
                sourceIntervals.AddRange(ShiftworkIntervals.Select(shi => Interval.FromShiftwork(shi)));

            foreach (var interval in sourceIntervals)
            {
                for (var i = 0; i < 7; i++)
                {
                    //      Monday    1
                    //      Tuesday   2
                    //      Wednesday 4
                    //      Thursday  8
                    //      Friday    16
                    //      Saturday  32
                    //      Sunday    64
                    //      Holiday   128 
                    var index = i;
                    if (sow == StartOfTheWeek.Sunday)
                    {
                        index = i == 6 ? 0 : i + 1;
                    }

                    if ((interval.Day & (1 << i)) != 0) //Пн  2^0
                    {
                        // Each DayInterval keeps the full BeginTime and EndTime plus the
                        // interval's holiday bit.
                        days[index].Add(new DayInterval(interval.BeginTime, interval.EndTime, (interval.Day & 128) != 0));
                    }
                }
            }
            return days;
        }
    }
}
