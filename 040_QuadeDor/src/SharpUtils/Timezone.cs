/*
 * Parses a numbered timezone from either a separator-delimited string or a Msg, then answers
 * whether it is active now or which time ranges fall on each weekday. Each entry is a triple of
 * begin time, end time and a days field. A days field matching SHIFTWORK_DAYS_REGEX becomes a
 * ShiftworkInterval that repeats every Period days from a start date; anything else is read as an
 * integer weekday bitmask for an Interval. IsActive checks both lists against DateTime.Now.
 * ConvertToDays first projects shiftwork intervals onto the current week with
 * Interval.FromShiftwork, then spreads every day mask over seven buckets. Triples that fail to
 * parse are skipped without failing the whole timezone.
 */
using ITV.Misc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace SharpUtils
{
    internal sealed class Timezone
    {
        internal readonly int Number;
        /// <summary>
        /// Weekday intervals. Day is a bitmask whose bits 0..6 run Monday to Sunday as Includes
        /// reads them, and whose bit 7 marks skipped holidays.
        /// </summary>
        internal readonly IReadOnlyList<Interval> Intervals;

        internal readonly IReadOnlyList<ShiftworkInterval> ShiftworkIntervals;

        /// <summary>
        /// Values stored under the names SprParser reports as extended timezone parameters.
        /// </summary>
        internal readonly IReadOnlyDictionary<string, string> ExtendedParams;

        /// <summary>
        /// One time range on one weekday, as produced by ConvertToDays.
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
            /// Times accept "HH:mm:ss" or "H:mm", and the days string must be a plain integer; a
            /// malformed part rejects the whole triple.
            /// </summary>
            internal static bool TryParse(string strBeginTime, string strEndTime, string strDays, out Interval result)
            {
                int day;
                DateTime begin, end;

                if (DateTime.TryParseExact(strBeginTime, TIME_FORMATS, null, DateTimeStyles.None, out begin) &&
                    DateTime.TryParseExact(strEndTime, TIME_FORMATS, null, DateTimeStyles.None, out end) &&
                    int.TryParse(strDays, out day))
                {
                    result = new Interval(begin, end, day);
                    return true;
                }

                result = null;
                return false;
            }

            /// <summary>
            /// When end is not before begin, the range is inclusive at both ends. Otherwise it
            /// crosses midnight: for 22:00–06:00, 23:30 and 05:00 match but 12:00 doesn't. Only the
            /// time of day of each argument is compared.
            /// </summary>
            internal static bool IsDayIncludesDateTime(DateTime wantedDateTime, DateTime beginDateTime, DateTime endDateTime)
            {
                // Интервал пересекает полночь.
                var wantedTime = wantedDateTime.TimeOfDay;
                var endTime = endDateTime.TimeOfDay;
                var beginTime = beginDateTime.TimeOfDay;
                return endTime >= beginTime ? (beginTime <= wantedTime && wantedTime <= endTime) : (wantedTime >= beginTime || wantedTime <= endTime);
            }

            internal bool Includes(DateTime dateTime)
            {
                // Приводим по битам в соответствие внесистемное Прото представление о днях недели в нормальному.
                var protoDays = Day & 127;
                // Rotates the seven bits left by one so they line up with DayOfWeek. Day 1 becomes
                // 2, matching Monday; Day 64 becomes 129, whose bit 0 matches Sunday and whose bit
                // 7 no weekday reaches.
                var fixedDays = (protoDays << 1) | (protoDays >> 6);
                return ((fixedDays & (1 << (byte)dateTime.DayOfWeek)) != 0) && IsDayIncludesDateTime(dateTime, BeginTime, EndTime);
            }

            /// <summary>
            /// Builds a weekday mask for the Monday-started week that contains sourceTime. For a
            /// Wednesday the offset is 2 and for a Sunday it is 6, so displacement falls on that
            /// Monday and bit i stands for Monday plus i days.
            /// </summary>
            internal static Interval FromShiftwork(ShiftworkInterval shiftworkInterval, DateTime sourceTime)
            {
                // Для приведения битовой маски дней в адекватный вид (пон-воскр) надо выработать смещение (dayNumInSwappedShift).
                var dayNumInSwappedShift = (int)(sourceTime.DayOfWeek == DayOfWeek.Sunday ? DayOfWeek.Saturday : sourceTime.DayOfWeek - 1);
                var displacement = sourceTime.AddDays(-dayNumInSwappedShift);

                // Bit 7 carries SkipHolidays into the mask.
                var days = shiftworkInterval.SkipHolidays ? 128 : 0;
                var date = displacement;
                // In the periodic case, Period 3 starting on this week's Monday sets bits 0, 3 and
                // 6.
                for (var i = 0; i < 7; i++, date = date.AddDays(1))
                {
                    // Days before the start date never match.
                    if (date.Date < shiftworkInterval.StartDate.Date)
                        continue;

                    // With Period 0, only the start date itself gets a bit, and the loop stops
                    // there.
                    if (shiftworkInterval.Period == 0) // Если режим одноразовый
                    {
                        // Если дата опрашиваемого объекта равна дате старта одноразового режима,
                        // накладываем соответствующую маску дней.
                        if (date.Date != shiftworkInterval.StartDate.Date) continue;
                        days |= 1 << i;
                        break;
                    }

                    // Если период опроса дня равен сдвигу с начала интервала на кол-во дней кратное периоду смещения,
                    // накладываем соответствующую маску дней.
                    if ((date - shiftworkInterval.StartDate).Days % shiftworkInterval.Period == 0)
                        days |= 1 << i;
                }

                return new Interval(shiftworkInterval.BeginDateTime, shiftworkInterval.EndDateTime, days);
            }

            /// <summary>
            /// Groups intervals with equal begin and end times and ORs their day masks: two
            /// 08:00–17:00 intervals with Day 1 and Day 4 become one with Day 5.
            /// </summary>
            internal static List<Interval> MergeByTime(List<Interval> source)
            {
                return source.ToLookup(x => new Tuple<DateTime, DateTime>(x.BeginTime, x.EndTime))
                             .Select(x => x.Aggregate(0, (days, i) => days | i.Day,
                                 ds => new Interval(x.First().BeginTime, x.First().EndTime, ds))).ToList();
            }

            /// <summary>
            /// Uses the week containing the current moment, so the result changes from week to
            /// week.
            /// </summary>
            internal static Interval FromShiftwork(ShiftworkInterval shiftworkInterval)
            {
                return FromShiftwork(shiftworkInterval, DateTime.Now);
            }
        }

        /// <summary>
        /// A time range that repeats every Period days from StartDate; Period 0 means StartDate
        /// only.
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

            internal static bool TryParse(string beginDateStr, string endDateStr, string daysDatePeriodStr, out ShiftworkInterval result)
            {
                // The days field must have exactly three comma-separated parts: a holiday flag, a
                // start date in dd.MM.yy or dd.MM.yyyy, and a non-negative period.
                var daysDatePeriod = daysDatePeriodStr.Split(',');

                if (daysDatePeriod.Length != 3)
                {
                    result = null;
                    return false;
                }

                int period;
                DateTime startDate, beginDate, endDate;
                if (int.TryParse(daysDatePeriod[2], out period) && period >= 0 &&
                    DateTime.TryParseExact(daysDatePeriod[1], new[] { DATE_FORMAT, LONG_DATE_FORMAT }, null, DateTimeStyles.None, out startDate) &&
                    DateTime.TryParseExact(beginDateStr, TIME_FORMATS, null, DateTimeStyles.None, out beginDate) &&
                    DateTime.TryParseExact(endDateStr, TIME_FORMATS, null, DateTimeStyles.None, out endDate))
                {
                    // SkipHolidays is true only when the first part equals HOLIDAY_FLAG.
                    result = new ShiftworkInterval(startDate, beginDate, endDate, period, daysDatePeriod[0] == HOLIDAY_FLAG);
                    return true;
                }

                result = null;
                return false;
            }

            /// <summary>
            /// StartDate is parsed at midnight, so whole days since it decide the period. With
            /// Period 3, the start date and every third day after it match, provided the time of
            /// day falls in the range.
            /// </summary>
            internal bool Includes(DateTime dateTime)
            {
                if (dateTime < StartDate)
                    return false;

                var correctPeriod = Period == 0 ? dateTime.Date == StartDate.Date : (dateTime - StartDate).Days % Period == 0;
                return correctPeriod && Interval.IsDayIncludesDateTime(dateTime, BeginDateTime, EndDateTime);
            }

            private static readonly string HOLIDAY_FLAG = "640";
            private static readonly string DATE_FORMAT = "dd.MM.yy";
            private static readonly string LONG_DATE_FORMAT = "dd.MM.yyyy";
        }

        internal enum MergeMode
        {
            DoNotMerge,
            HolidaysMatter,
            SeparateHolidays
        }

        /// <summary>
        /// Chooses which weekday ConvertToDays puts under key 0.
        /// </summary>
        internal enum StartOfTheWeek
        {
            Monday,
            Sunday
        }

        /// <summary>
        /// Recognises a shiftwork days field: 640 or 512, then a date with a four-digit year, then
        /// a period of one to three digits. The dots in the pattern match any character.
        /// </summary>
        private static bool isShiftworkInterval(string daysStr)
        {
            return daysStr != null && Regex.Match(daysStr, SHIFTWORK_DAYS_REGEX).Success;
        }

        private Timezone(int number, List<Interval> weekdayintervals, List<ShiftworkInterval> shiftworkIntervals, Dictionary<string, string> extendedParams)
        {
            Number = number;
            Intervals = weekdayintervals;
            ShiftworkIntervals = shiftworkIntervals;
            ExtendedParams = extendedParams;
        }

        /// <summary>
        /// In the string form, entries are split on SEPARATOR2; entry 0 is the timezone number, and
        /// there must be at least DEFAULT_PARAMS_COUNT entries. Extended parameters are read at
        /// DEFAULT_PARAMS_COUNT plus each pair's Key and stored under its Value. The same number of
        /// entries is then removed starting at index 1, and the interval triples are read from
        /// index 2 on.
        /// </summary>
        internal static bool TryParse(string tzString, out Timezone destination)
        {
            destination = null;

            var tzParams = tzString.Split(SeparatorConfig.SEPARATOR2).ToList();
            int tzNumber;
            if (tzParams.Count < DEFAULT_PARAMS_COUNT || !int.TryParse(tzParams[0], out tzNumber))
                return false;

            var extParams = new Dictionary<string, string>();
            var extTimezoneParams = SprParser.Get().ExtTimeZoneParams;
            if (extTimezoneParams.Count() > 0)
            {
                if (tzParams.Count < extTimezoneParams.Count() + DEFAULT_PARAMS_COUNT)
                    return false;

                foreach (var paramPair in extTimezoneParams)
                {
                    extParams[paramPair.Value] = tzParams[DEFAULT_PARAMS_COUNT + paramPair.Key];
                }

                tzParams.RemoveRange(1, extTimezoneParams.Count());
            }

            var shiftSintervals = new List<ShiftworkInterval>();
            var dayIntervals = new List<Interval>();

            // A single remaining entry gives a valid timezone with no intervals. Otherwise the
            // count must be 2 plus a multiple of 3: 8 entries give triples at 2 and 5, while 7
            // entries fail.
            if (tzParams.Count != 1)
            {
                if (tzParams.Count < 2 || (tzParams.Count - 2) % 3 != 0)
                    return false;
                for (var i = 2; i + 3 - 1 < tzParams.Count; i += 3)
                {
                    // The third entry of each triple decides which interval type it becomes.
                    if (isShiftworkInterval(tzParams[i + 2]))
                    {
                        ShiftworkInterval new_shiftwork;
                        if (ShiftworkInterval.TryParse(tzParams[i], tzParams[i + 1], tzParams[i + 2], out new_shiftwork))
                            shiftSintervals.Add(new_shiftwork);
                    }
                    else
                    {
                        Interval new_timerange;
                        if (Interval.TryParse(tzParams[i], tzParams[i + 1], tzParams[i + 2], out new_timerange))
                            dayIntervals.Add(new_timerange);
                    }
                }
            }

            destination = new Timezone(tzNumber, dayIntervals, shiftSintervals, extParams);
            return true;
        }

        /// <summary>
        /// In the Msg form, time_zone must be an integer. Triples come from INTERVAL.time1.N,
        /// INTERVAL.time2.N and INTERVAL.days.N for each N below INTERVAL.days.count, and each
        /// extended parameter is read under its own name.
        /// </summary>
        internal static bool TryParse(Msg sprMessage, out Timezone destination)
        {
            int intervalNumber;
            if (!int.TryParse(sprMessage.GetParam("time_zone"), out intervalNumber))
            {
                destination = null;
                return false;
            }

            var intervalCount = sprMessage.GetParamAsInt32("INTERVAL.days.count");
            var shiftworkInterval = new List<ShiftworkInterval>();
            var dayInterval = new List<Interval>();

            for (var timerangeIndex = 0; timerangeIndex < intervalCount; timerangeIndex++)
            {
                var beginTime = sprMessage.GetParam(string.Format("INTERVAL.time1.{0}", timerangeIndex));
                var endTime = sprMessage.GetParam(string.Format("INTERVAL.time2.{0}", timerangeIndex));
                var days = sprMessage.GetParam(string.Format("INTERVAL.days.{0}", timerangeIndex));

                if (isShiftworkInterval(days))
                {
                    ShiftworkInterval new_shiftwork;
                    if (ShiftworkInterval.TryParse(beginTime, endTime, days, out new_shiftwork))
                        shiftworkInterval.Add(new_shiftwork);
                }
                else
                {
                    Interval new_timerange;
                    if (Interval.TryParse(beginTime, endTime, days, out new_timerange))
                        dayInterval.Add(new_timerange);
                }
            }

            var extParams = new Dictionary<string, string>();
            foreach (var paramPair in SprParser.Get().ExtTimeZoneParams)
            {
                extParams[paramPair.Value] = sprMessage.GetParam(paramPair.Value);
            }

            destination = new Timezone(intervalNumber, dayInterval, shiftworkInterval, extParams);
            return true;
        }

        // Активен ли главный режим из прото.
        internal bool IsActive
        {
            get
            {
                var currentDateTime = DateTime.Now;

                // Weekday intervals are checked by their day masks and shiftwork intervals by
                // their own period rule; a single match in either makes the timezone active.
                return Intervals.Any(interval => interval.Includes(currentDateTime))
                       ||
                       ShiftworkIntervals.Any(shiftworkInterval => shiftworkInterval.Includes(currentDateTime));
            }
        }

        /// <summary>
        /// Returns keys 0..6, each holding the ranges whose mask has that weekday bit, with
        /// SkipHolidays taken from bit 7. With a Monday start, bit d goes to key d; with a Sunday
        /// start it goes to d+1, and bit 6 (Sunday) goes to key 0.
        /// </summary>
        internal Dictionary<int, List<DayInterval>> ConvertToDays(StartOfTheWeek sow, MergeMode mergeMode, bool withShiftwork = false)
        {
            var dayIntervals = Enumerable.Range(0, 7).ToDictionary(k => k, v => new List<DayInterval>());
            var intervals = new List<Interval>(Intervals);

            if (withShiftwork)
                intervals.AddRange(ShiftworkIntervals.Select(shi => Interval.FromShiftwork(shi)));

            foreach (var interval in intervals)
            {
                for (var d = 0; d < 7; d++)
                {
                    var fixedDayNum = d;
                    if (sow == StartOfTheWeek.Sunday)
                    {
                        // 0 -> 1, 1 -> 2, 2 -> 3,
                        // 3 -> 4, 4 -> 5, 5 -> 6,
                        // 6 -> 0
                        fixedDayNum = d == 7 - 1 ? 0 : d + 1;
                    }

                    // Включается архивированный день недели
                    if ((interval.Day & (1 << d)) != 0)
                        dayIntervals[fixedDayNum].Add(new DayInterval(interval.BeginTime, interval.EndTime, (interval.Day & 128) != 0));
                }
            }

            return dayIntervals;
        }

        private static readonly string SHIFTWORK_DAYS_REGEX = "^(640|512),(\\d{2}).(\\d{2}).(\\d{4}),(\\d{1,3})$";

        private static readonly string[] TIME_FORMATS = { "HH:mm:ss", "H:mm" };
        /// <summary>
        /// Counts the number entry plus one more leading entry, which come before the extended
        /// parameters and the triples in the string form.
        /// </summary>
        private static readonly int DEFAULT_PARAMS_COUNT = 2;
    }
}
