/*
 * Parses a numbered time zone, from a separator-delimited string or from message parameters, into
 * weekday intervals, shiftwork intervals and named extended values. It then answers whether the
 * zone is active now, or which intervals fall on each weekday. Both TryParse overloads read (begin
 * time, end time, days) triplets and send each one to ShiftworkInterval when its days field
 * matches the shiftwork pattern, otherwise to Interval. Weekday intervals hold a day mask with bit
 * 0 for Monday through bit 6 for Sunday, plus bit 7 for holiday skipping. Extended parameter names
 * and positions come from SprParser's ExtTimeZoneParams.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ITV.Misc;

#endregion

namespace SharpUtils
{
    internal sealed class Timezone
    {
        #region inner types

        internal enum MergeMode
        {
            DoNotMerge,
            HolidaysMatter,
            SeparateHolidays
        }

        /// <summary>
        /// Chooses which weekday ConvertToDays puts at output key 0: Monday keeps the bit order,
        /// and Sunday moves every other day up by one.
        /// </summary>
        internal enum StartOfTheWeek
        {
            Monday,
            Sunday
        }

        /// <summary>
        /// A daily time window that recurs on the weekdays set in Day, where bit 0 is Monday, as
        /// both FromShiftwork and Includes read it.
        /// </summary>
        internal class Interval
        {
            #region fields

            /// <summary>
            /// битовая маска дней 0-6 - чтобы получить день - 1 << (DayOfWeek)
            /// 128 - даты, в которые охрана не ставится (0 - срабатывает постоянно, 1 - срабатывает
            /// в рабочие дни)
            /// </summary>
            internal readonly Int32 Day;

            /// <summary>
            /// IsDayIncludesDateTime compares only the TimeOfDay of these two fields, but
            /// MergeByTime groups by the full DateTime values.
            /// </summary>
            internal readonly DateTime EndTime;
            internal readonly DateTime BeginTime;

            #endregion

            #region constructors

            private Interval()
            {
            }

            private Interval(DateTime beginTime, DateTime endTime, Int32 days)
            {
                Day = days;
                EndTime = endTime;
                BeginTime = beginTime;
            }

            #endregion

            #region statics

            /// <summary>
            /// Succeeds only when both times match one of TIME_FORMATS and the days field is an
            /// integer. That integer becomes the mask as it stands, with no range check.
            /// </summary>
            internal static Boolean TryParse(String strBeginTime, String strEndTime, String strDays,
                                             out Timezone.Interval result)
            {
                Int32 dayInt;
                DateTime beginTime, endTime;
                if (DateTime.TryParseExact(strBeginTime, TIME_FORMATS, null, DateTimeStyles.None, out beginTime)
                    && DateTime.TryParseExact(strEndTime, TIME_FORMATS, null, DateTimeStyles.None, out endTime)
                    && Int32.TryParse(strDays, out dayInt))
                {
                    result = new Interval(beginTime, endTime, dayInt);
                    return true;
                }
                result = null;
                return false;
            }

            /// <summary>
            /// Compares only times of day, with both ends inclusive. When the end is earlier than
            /// the begin, the window wraps past midnight: with 22:00 to 06:00, both 23:30 and 05:00
            /// are inside, while 12:00 is not.
            /// </summary>
            internal static Boolean IsDayIncludesDateTime(DateTime wantedDateTime, DateTime beginDateTime,
                                                          DateTime endDateTime)
            {
                TimeSpan dtItv = wantedDateTime.TimeOfDay;
                TimeSpan etItv = endDateTime.TimeOfDay;
                TimeSpan btItv = beginDateTime.TimeOfDay;
                if (etItv < btItv)
                {
                    return (dtItv >= btItv) || (dtItv <= etItv);
                }
                return (btItv <= dtItv) && (dtItv <= etItv);
            }

            #endregion

            internal Boolean Includes(DateTime dateTime)
            {
                Int32 dayNotSkipping = Day & 0x7F; // 0111 1111 only first 7 bits matter
                // Rotates the seven bits left by one, so bit 0 (Monday) lands on bit 1 and bit 6
                // (Sunday) on bit 0, matching DayOfWeek numbering. For example, Day 1 becomes 2,
                // which is 1 << DayOfWeek.Monday, and Day 64 becomes 129, whose bit 0 is
                // DayOfWeek.Sunday.
                Int32 dayOfTheWeek = ((dayNotSkipping << 1) | (dayNotSkipping >> 6));
                return ((dayOfTheWeek & (1 << (int)dateTime.DayOfWeek)) != 0) &&
                       IsDayIncludesDateTime(dateTime, BeginTime, EndTime);
            }

            /// <summary>
            /// Projects a shiftwork schedule onto the Monday-to-Sunday week that contains
            /// sourceTime. It sets bit i for each day of that week on which the shift falls.
            /// Example: a start on that week's Monday with period 2 gives days 0, 2, 4 and 6, which
            /// is mask 85, or 213 with holiday skipping.
            /// </summary>
            internal static Interval FromShiftwork(ShiftworkInterval shiftworkInterval, DateTime sourceTime)
            {
                // Monday-based index: Monday is 0 through Saturday 5, and Sunday is 6.
                Int32 dayOfWeekIndex = (sourceTime.DayOfWeek == DayOfWeek.Sunday) ? 6 : (int)sourceTime.DayOfWeek - 1;

                // first day of the week
                DateTime timestamp = sourceTime.AddDays(-dayOfWeekIndex);
                // Bit 7 (128) marks holiday skipping; ConvertToDays reads this same bit as 0x80.
                Int32 dayMask = shiftworkInterval.SkipHolidays ? 128 : 0;

                var currentDate = timestamp;
                for (int i = 0; i < 7; i++)
                {
                    // Days before the start date never match, so a schedule starting mid-week sets
                    // no bits before it.
                    if (currentDate.Date >= shiftworkInterval.StartDate.Date)
                    {
                        if (shiftworkInterval.Period == 0)
                        {
                            //no period, single day
                            if (currentDate.Date == shiftworkInterval.StartDate.Date)
                            {
                                dayMask |= (1 << i);
                                // With Period 0 only the start date can match, so the loop stops
                                // once its bit is set.
                                break; //one match - and that's it
                            }
                        }
                        else if ((currentDate - shiftworkInterval.StartDate).Days % shiftworkInterval.Period == 0)
                        {
                            // Whole days since the start that divide evenly by Period mark a shift
                            // day. StartDate parsed by TryParse has no time of day, so .Days is
                            // the calendar-day difference even though currentDate keeps
                            // sourceTime's time.
                            dayMask |= (1 << i);
                        }
                    }
                    currentDate = currentDate.AddDays(1);
                }

                return new Interval(shiftworkInterval.BeginDateTime, shiftworkInterval.EndDateTime, dayMask);
            }

            /// <summary>
            /// Groups intervals with equal BeginTime and EndTime and ORs their Day masks into one
            /// interval per group. For example, 08:00 to 17:00 on mask 1 and on mask 4 become one
            /// interval with mask 5. Empty input gives an empty list.
            /// </summary>
            internal static List<Interval> MergeByTime(List<Interval> source)
            {
                return
                    source.ToLookup(x => Tuple.Create(x.BeginTime, x.EndTime))
                          .Select(x => x.Aggregate(
                              0,
                              (days, i) => days | i.Day,
                              ds => new Interval(x.First().BeginTime, x.First().EndTime, ds))).ToList();
            }

            /// <summary>
            /// Uses the week of DateTime.Now, so the resulting mask changes from week to week.
            /// </summary>
            internal static Interval FromShiftwork(ShiftworkInterval shiftworkInterval)
            {
                return FromShiftwork(shiftworkInterval, DateTime.Now);
            }
        }

        /// <summary>
        /// A daily time window that recurs every Period days from StartDate, or falls on StartDate
        /// alone when Period is 0.
        /// </summary>
        internal class ShiftworkInterval
        {
            #region fields

            internal readonly Int32 Period;
            internal readonly Boolean SkipHolidays;
            internal readonly DateTime StartDate;
            internal readonly DateTime EndDateTime;
            internal readonly DateTime BeginDateTime;

            #endregion

            private ShiftworkInterval()
            {
            }

            internal ShiftworkInterval(
                DateTime startDate,
                DateTime beginDateTime,
                DateTime endDateTime,
                Int32 period,
                Boolean skipHolidays)
            {
                StartDate = startDate;
                EndDateTime = endDateTime;
                BeginDateTime = beginDateTime;
                Period = period;
                SkipHolidays = skipHolidays;
            }

            /// <summary>
            /// Expects daysDatePeriodStr as three comma-separated parts: a flag, a date in dd.MM.yy
            /// or dd.MM.yyyy form, and a non-negative period. SkipHolidays is set only when the
            /// flag equals HOLIDAY_FLAG. Both callers first check the string against
            /// SHIFTWORK_DAYS_REGEX, so a null value never reaches Split.
            /// </summary>
            internal static Boolean TryParse(String beginDateStr,
                                             String endDateStr,
                                             String daysDatePeriodStr,
                                             out ShiftworkInterval result)
            {
                var parts = daysDatePeriodStr.Split(',');
                if (parts.Length != 3)
                {
                    result = null;
                    return false;
                }

                Int32 period;
                DateTime startDate, timeStart, timeEnd;
                if (Int32.TryParse(parts[2], out period) && period >= 0 &&
                    DateTime.TryParseExact(
                        parts[1],
                        new[] { DATE_FORMAT, LONG_DATE_FORMAT },
                        null,
                        DateTimeStyles.None,
                        out startDate)
                    && DateTime.TryParseExact(beginDateStr, TIME_FORMATS, null, DateTimeStyles.None, out timeStart)
                    && DateTime.TryParseExact(endDateStr, TIME_FORMATS, null, DateTimeStyles.None, out timeEnd))
                {

                    result = new ShiftworkInterval(startDate, timeStart, timeEnd, period, (parts[0] == HOLIDAY_FLAG));
                    return true;
                }
                result = null;
                return false;
            }

            /// <summary>
            /// Times before StartDate never match. The day test and the time test both use the date
            /// of dateTime itself, so for a window that wraps past midnight, the early-morning part
            /// counts on a shift day's own date.
            /// </summary>
            internal Boolean Includes(DateTime dateTime)
            {
                if (dateTime < StartDate)
                {
                    return false;
                }

                // Period 3, for example, matches the start day and every third day after it.
                if ((Period == 0 ? dateTime.Date == StartDate.Date : ((dateTime - StartDate).Days % Period == 0)))
                {
                    return Interval.IsDayIncludesDateTime(dateTime, BeginDateTime, EndDateTime);
                }

                return false;
            }

            #region Consts

            /// <summary>
            /// Compared as a string against the first comma-separated part of the days field.
            /// </summary>
            private static readonly String HOLIDAY_FLAG = "640";
            private static readonly String DATE_FORMAT = "dd.MM.yy";
            private static readonly String LONG_DATE_FORMAT = "dd.MM.yyyy";

            #endregion
        }

        /// <summary>
        /// One entry in the ConvertToDays output; SkipHolidays comes from bit 7 of the source mask.
        /// </summary>
        internal class DayInterval
        {
            internal readonly DateTime BeginTime;
            internal readonly DateTime EndTime;
            internal readonly Boolean SkipHolidays;

            internal DayInterval(DateTime beginTime, DateTime endTime, Boolean skipHolidays)
            {
                BeginTime = beginTime;
                EndTime = endTime;
                SkipHolidays = skipHolidays;
            }
        }

        #endregion

        #region fields

        /// <summary>
        /// Selects shiftwork triplets: a days field of 640 or 512, a date with a four-digit year
        /// and a period of one to three digits. Anything else goes to Interval.TryParse.
        /// </summary>
        private static readonly String SHIFTWORK_DAYS_REGEX = @"^(640|512),(\d{2}).(\d{2}).(\d{4}),(\d{1,3})$";

        /// <summary>
        /// Accepts 24-hour times with seconds, such as 08:00:00, or without seconds and with one or
        /// two hour digits, such as 8:00.
        /// </summary>
        private static readonly String[] TIME_FORMATS = new[] { "HH:mm:ss", "H:mm" };

        /// <summary>
        /// Fields before the extended values and triplets in the string form: the zone number and
        /// one further field that parsing never reads.
        /// </summary>
        private static readonly Int32 DEFAULT_PARAMS_COUNT = 2;

        internal readonly Int32 Number;

        internal readonly IReadOnlyList<Interval> Intervals;

        //shiftwork intervals, e.g. 640,16.11.2015,16:00,00:00,1
        internal readonly IReadOnlyList<ShiftworkInterval> ShiftworkIntervals;

        /// <summary>
        /// Extended values keyed by the names in SprParser's ExtTimeZoneParams.
        /// </summary>
        internal readonly IReadOnlyDictionary<String, String> ExtendedParams;

        #endregion

        #region statics

        /// <summary>
        /// A null days field counts as a weekday interval; Int32.TryParse then rejects it, so the
        /// triplet is dropped.
        /// </summary>
        private static Boolean isShiftworkInterval(String daysStr)
        {
            return ((daysStr != null) && Regex.Match(daysStr, SHIFTWORK_DAYS_REGEX).Success);
        }

        #endregion

        #region constructors

        private Timezone(
            Int32 number,
            List<Interval> weekdayintervals,
            List<ShiftworkInterval> shiftworkIntervals,
            Dictionary<String, String> extendedParams)
        {
            Number = number;
            Intervals = weekdayintervals;
            ShiftworkIntervals = shiftworkIntervals;
            ExtendedParams = extendedParams;
        }

        #endregion

        /// <summary>
        /// Splits tzString on SEPARATOR2 into the zone number, one unread field, any extended
        /// values and then (begin, end, days) triplets. Example without extended parameters: fields
        /// 5, x, 08:00, 17:00 and 31 give zone 5 with one interval from Monday to Friday. A triplet
        /// that fails to parse is dropped while the call still succeeds.
        /// </summary>
        internal static Boolean TryParse(String tzString, out Timezone destination)
        {
            destination = null;
            List<String> zoneParams = tzString.Split(SeparatorConfig.SEPARATOR2).ToList();
            if ((zoneParams.Count < DEFAULT_PARAMS_COUNT) ||
                !Int32.TryParse(zoneParams[0], out var tzNumber))
            {
                return false;
            }

            Dictionary<String, String> extendedParams = new Dictionary<String, String>();
            // ExtTimeZoneParams pairs each extended value's position after the first two fields
            // with its name.
            var extTimeZoneParams = SprParser.Get().ExtTimeZoneParams;
            if (extTimeZoneParams.Count() > 0)
            {
                if (zoneParams.Count < extTimeZoneParams.Count() + DEFAULT_PARAMS_COUNT)
                {
                    return false;
                }

                foreach (KeyValuePair<Int32, String> extParam in extTimeZoneParams)
                {
                    // Key 0 reads index 2, key 1 reads index 3, and so on.
                    extendedParams[extParam.Value] = zoneParams[DEFAULT_PARAMS_COUNT + extParam.Key];
                }

                // Removing one entry per extended value, starting at index 1, drops the unread
                // field and all but the last extended value, so the triplets start again at index
                // 2. With one extended value, the list n, x, e, t1, t2, d becomes n, e, t1, t2, d.
                zoneParams.RemoveRange(1, extTimeZoneParams.Count());
            }

            List<ShiftworkInterval> shiftworkIntervals = new List<ShiftworkInterval>();
            List<Interval> weekdayintervals = new List<Interval>();
            if (zoneParams.Count != 1)
            {
                // The fields after the first two must form whole triplets: 2, 5 or 8 fields pass,
                // while 3 or 4 fail the whole parse.
                if (zoneParams.Count < 2 || (zoneParams.Count - 2) % 3 != 0)
                {
                    return false;
                }

                // Each step reads the begin time, end time and days at i, i+1 and i+2.
                for (Int32 i = 2; (i + 2) < zoneParams.Count; i += 3)
                {
                    // The days field alone decides which parser handles the triplet.
                    if (isShiftworkInterval(zoneParams[i + 2]))
                    {
                        // shiftwork interval
                        ShiftworkInterval shiftworkInterval;
                        if (ShiftworkInterval.TryParse(
                            zoneParams[i + 0],
                            zoneParams[i + 1],
                            zoneParams[i + 2],
                            out shiftworkInterval))
                        {
                            shiftworkIntervals.Add(shiftworkInterval);
                        }
                    }
                    else
                    {
                        Interval weekdayinterval;
                        if (Interval.TryParse(
                            zoneParams[i + 0],
                            zoneParams[i + 1],
                            zoneParams[i + 2],
                            out weekdayinterval))
                        {
                            weekdayintervals.Add(weekdayinterval);
                        }
                    }
                }
            }

            destination = new Timezone(tzNumber, weekdayintervals, shiftworkIntervals, extendedParams);
            return true;
        }

        /// <summary>
        /// Reads the triplets from the parameters INTERVAL.time1.i, INTERVAL.time2.i and
        /// INTERVAL.days.i for each i below INTERVAL.days.count. Returns false only when time_zone
        /// is not an integer; triplets that do not parse are dropped.
        /// </summary>
        internal static Boolean TryParse(Msg sprMessage, out Timezone destination)
        {
            Int32 tzNumber;
            if (!Int32.TryParse(sprMessage.GetParam("time_zone"), out tzNumber))
            {
                destination = null;
                return false;
            }

            Int32 intervalCount = sprMessage.GetParamAsInt32("INTERVAL.days.count");

            // Первая попытка что-либо спарсить. Приоритет - shiftwork интервалы
            List<ShiftworkInterval> shiftworkIntervals = new List<ShiftworkInterval>();
            List<Interval> weekdayintervals = new List<Interval>();
            for (var i = 0; i < intervalCount; i++)
            {
                String time1Str = sprMessage.GetParam("INTERVAL.time1." + i);
                String time2Str = sprMessage.GetParam("INTERVAL.time2." + i);
                String daysStr = sprMessage.GetParam("INTERVAL.days." + i);
                if (isShiftworkInterval(daysStr))
                {
                    ShiftworkInterval shiftworkInterval;
                    if (ShiftworkInterval.TryParse(time1Str, time2Str, daysStr, out shiftworkInterval))
                    {
                        shiftworkIntervals.Add(shiftworkInterval);
                    }
                }
                else
                {
                    Interval weekdayinterval;
                    if (Interval.TryParse(time1Str, time2Str, daysStr, out weekdayinterval))
                    {
                        weekdayintervals.Add(weekdayinterval);
                    }
                }
            }

            Dictionary<String, String> extendedParams = new Dictionary<String, String>();
            // Unlike the string form, extended values are looked up by name, so their positions in
            // ExtTimeZoneParams play no part here.
            foreach (var extParam in SprParser.Get().ExtTimeZoneParams)
            {
                extendedParams[extParam.Value] = sprMessage.GetParam(extParam.Value);
            }

            destination = new Timezone(tzNumber, weekdayintervals, shiftworkIntervals, extendedParams);
            return true;
        }

        /// <summary>
        /// Reads DateTime.Now once, so every interval is tested against the same moment. Returns
        /// true when any weekday or shiftwork interval includes that moment, and false for a zone
        /// with no intervals.
        /// </summary>
        internal Boolean IsActive
        {
            get
            {
                DateTime currentDateTime = DateTime.Now;
                return Intervals.Any(interval => interval.Includes(currentDateTime)) ||
                       ShiftworkIntervals.Any(
                           shiftworkInterval => shiftworkInterval.Includes(currentDateTime));
            }
        }

        /// <summary>
        /// Returns keys 0 to 6, each always present even when its list is empty. When withShiftwork
        /// is set, shiftwork intervals are first projected onto the current week by
        /// Interval.FromShiftwork. An interval set on several days is added to the list of each of
        /// those days.
        /// </summary>
        internal Dictionary<Int32, List<DayInterval>> ConvertToDays(
            StartOfTheWeek sow,
            MergeMode mergeMode,
            Boolean withShiftwork = false)
        {
            var timeZoneIntervalsPerDayOfTheWeek =
                Enumerable.Range(0, 7).ToDictionary(k => k, v => new List<DayInterval>());
            var intervalsToProccess = new List<Interval>(Intervals);
            if (withShiftwork)
            {
                intervalsToProccess.AddRange(
                    ShiftworkIntervals.Select(shi => Interval.FromShiftwork(shi)));
            }

            foreach (var interval in intervalsToProccess)
            {
                for (var dayNum = 0; dayNum < 7; dayNum++) //0123456
                {
                    var outputDayNum = dayNum;
                    if (sow == StartOfTheWeek.Sunday)
                    {
                        // With Sunday as the start, bit 6 (Sunday) goes to key 0 and bit 0
                        // (Monday) goes to key 1.
                        outputDayNum = dayNum == 6 ? 0 : dayNum + 1; //0123456
                    }

                    // Only bits 0 to 6 choose days here; bit 7 just sets SkipHolidays on each
                    // entry.
                    var dayI = (interval.Day & (1 << dayNum));
                    if (dayI != 0)
                    {
                        timeZoneIntervalsPerDayOfTheWeek[outputDayNum].Add(
                            new DayInterval(interval.BeginTime, interval.EndTime, (interval.Day & 0x80) != 0));
                    }
                }
            }

            return timeZoneIntervalsPerDayOfTheWeek;
        }
    }
}
