/*
 * Holds a schedule window with a day-of-week range and a start and end time of day. It classifies
 * how two windows relate so that JalrofenTimeZone.CheckOverlaps can drop contained windows and
 * merge day ranges. Check runs a start-side comparison and, for inclusion, prolongation or match,
 * refines the result with an end-side comparison on copies whose start and end times are swapped.
 * Equals and GetHashCode compare all six fields, which lets the HashSet in JalrofenTimeZone
 * discard duplicates. All properties are mutable, and Prolongate changes the day fields in place.
 */
using System;

namespace QuadeDor.jalrofen_run.SDK.Data
{
    internal class JalrofenTimeInterval
    {
        internal int StartDayOfWeek
        {
            get;
            set;
        }

        internal int EndDayOfWeek
        {
            get;
            set;
        }

        internal int StartHour
        {
            get;
            set;
        }

        internal int StartMinute
        {
            get;
            set;
        }

        internal int EndHour
        {
            get;
            set;
        }

        internal int EndMinute
        {
            get;
            set;
        }

        /// <summary>
        /// Zero length window; CheckOverlaps in JalrofenTimeZone drops any interval whose start
        /// equals its end, then re-adds this one when nothing is left.
        /// </summary>
        internal static readonly JalrofenTimeInterval Never = new JalrofenTimeInterval(0, 0, 0, 0);

        /// <summary>
        /// Covers 00:00 to 24:00 with both days set to 0.
        /// </summary>
        internal static readonly JalrofenTimeInterval Always = new JalrofenTimeInterval(0, 0, 24, 0);

        /// <summary>
        /// Sets both day fields to 0, so an interval built this way has a single-day range of 0-0.
        /// </summary>
        public JalrofenTimeInterval(int startHour, int startMinute, int endHour, int endMinute)
            : this(0, 0, startHour, startMinute, endHour, endMinute)
        {
        }

        public JalrofenTimeInterval(int startDayOfWeek, int endDayOfWeek, int startHour, int startMinute, int endHour, int endMinute)
        {
            StartDayOfWeek = startDayOfWeek;
            EndDayOfWeek = endDayOfWeek;
            StartHour = startHour;
            StartMinute = startMinute;
            EndHour = endHour;
            EndMinute = endMinute;
        }

        /// <summary>
        /// Only ThisIncludesThat, ThisProlongsThat and Match from the start check go on to
        /// CheckEnd, whose answer replaces them. ThatIncludesThis, ThatProlongsThis and Nothing are
        /// returned as they are.
        /// </summary>
        internal IntervalsCheckResult Check(JalrofenTimeInterval that)
        {
            IntervalsCheckResult intervalsCheckResult = CheckStart(that);
            switch (intervalsCheckResult)
            {
                case IntervalsCheckResult.ThisIncludesThat:
                case IntervalsCheckResult.ThisProlongsThat:
                case IntervalsCheckResult.Match:
                    return CheckEnd(that);
                default:
                    return intervalsCheckResult;
            }
        }

        /// <summary>
        /// The tests run in a fixed order and the first one that holds decides the result. Each
        /// inclusion or prolongation test applies only when the interval being covered spans
        /// different start and end days. Equality of all six fields is tried last.
        /// </summary>
        private IntervalsCheckResult CheckStart(JalrofenTimeInterval that)
        {
            if (that.StartDayOfWeek != that.EndDayOfWeek && this.Includes(that))
            {
                return IntervalsCheckResult.ThisIncludesThat;
            }
            if (this.StartDayOfWeek != this.EndDayOfWeek && that.Includes(this))
            {
                return IntervalsCheckResult.ThatIncludesThis;
            }
            if (this.StartDayOfWeek != this.EndDayOfWeek && that.Prolongates(this))
            {
                return IntervalsCheckResult.ThatProlongsThis;
            }
            if (that.StartDayOfWeek != that.EndDayOfWeek && this.Prolongates(that))
            {
                return IntervalsCheckResult.ThisProlongsThat;
            }
            if (this.Equals(that))
            {
                return IntervalsCheckResult.Match;
            }
            return IntervalsCheckResult.Nothing;
        }

        /// <summary>
        /// Each swapped copy keeps its days but takes its start time from the original's end and
        /// its end time from the original's start: 08:00-18:00 becomes 18:00-08:00. Applying the
        /// start-side tests to these copies therefore compares the original end times.
        /// </summary>
        private IntervalsCheckResult CheckEnd(JalrofenTimeInterval that)
        {
            JalrofenTimeInterval swappedThis = new JalrofenTimeInterval(StartDayOfWeek, EndDayOfWeek, EndHour, EndMinute, StartHour, StartMinute);
            JalrofenTimeInterval swappedThat = new JalrofenTimeInterval(that.StartDayOfWeek, that.EndDayOfWeek, that.EndHour, that.EndMinute, that.StartHour, that.StartMinute);
            if (swappedThat.StartDayOfWeek != swappedThat.EndDayOfWeek && swappedThis.Includes(swappedThat))
            {
                return IntervalsCheckResult.ThisIncludesThat;
            }
            if (swappedThis.StartDayOfWeek != swappedThis.EndDayOfWeek && swappedThat.Includes(swappedThis))
            {
                return IntervalsCheckResult.ThatIncludesThis;
            }
            if (swappedThis.StartDayOfWeek != swappedThis.EndDayOfWeek && swappedThat.Prolongates(swappedThis))
            {
                return IntervalsCheckResult.ThatProlongsThis;
            }
            if (swappedThat.StartDayOfWeek != swappedThat.EndDayOfWeek && swappedThis.Prolongates(swappedThat))
            {
                return IntervalsCheckResult.ThisProlongsThat;
            }
            if (swappedThis.Equals(swappedThat))
            {
                return IntervalsCheckResult.Match;
            }
            return IntervalsCheckResult.Nothing;
        }

        /// <summary>
        /// Compares times of day only, on one fixed calendar date, and ignores the day fields. An
        /// end of 00:00 is moved to the next day, so 22:00-00:00 ends after 22:00. The result is
        /// true when this window lies within that one: for this 09:00-10:00 and that 08:00-12:00,
        /// 08:00 &lt;= 09:00 and 10:00 &lt;= 12:00, so it returns true.
        /// </summary>
        private bool Includes(JalrofenTimeInterval that)
        {
            DateTime thisEnd = new DateTime(2000, 1, 1, EndHour, EndMinute, 0);
            DateTime thisStart = new DateTime(2000, 1, 1, StartHour, StartMinute, 0);
            DateTime thatStart = new DateTime(2000, 1, 1, that.StartHour, that.StartMinute, 0);
            DateTime thatEnd = new DateTime(2000, 1, 1, that.EndHour, that.EndMinute, 0);
            if (that.EndHour == 0 && that.EndMinute == 0)
            {
                thatEnd = thatEnd.AddDays(1.0);
            }
            if (EndHour == 0 && EndMinute == 0)
            {
                thisEnd = thisEnd.AddDays(1.0);
            }
            return thatStart <= thisStart && thisEnd <= thatEnd;
        }

        /// <summary>
        /// True when this day range strictly encloses that one on both sides and the hour ranges
        /// touch; minutes are not compared. For example, days 1-5 against 2-4 with hours 8-18
        /// against 10-12 gives 1&lt;2, 5&gt;4, 8&lt;=12 and 18&gt;=10, so it returns true.
        /// </summary>
        private bool Prolongates(JalrofenTimeInterval that)
        {
            return StartDayOfWeek < that.StartDayOfWeek && EndDayOfWeek > that.EndDayOfWeek && StartHour <= that.EndHour && EndHour >= that.StartHour;
        }

        /// <summary>
        /// Widens the day range to cover both intervals and leaves the times unchanged: 2-4
        /// prolongated by 1-3 becomes 1-4. Because the hash includes the days, this changes the
        /// hash code of an interval that is still stored in a HashSet.
        /// </summary>
        internal void Prolongate(JalrofenTimeInterval that)
        {
            StartDayOfWeek = ((that.StartDayOfWeek < StartDayOfWeek) ? that.StartDayOfWeek : StartDayOfWeek);
            EndDayOfWeek = ((that.EndDayOfWeek > EndDayOfWeek) ? that.EndDayOfWeek : EndDayOfWeek);
        }

        /// <summary>
        /// Two intervals are equal only when all six fields match, so the same times on different
        /// day ranges are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is JalrofenTimeInterval))
            {
                return false;
            }
            JalrofenTimeInterval jalrofenTimeInterval = obj as JalrofenTimeInterval;
            return StartDayOfWeek == jalrofenTimeInterval.StartDayOfWeek && EndDayOfWeek == jalrofenTimeInterval.EndDayOfWeek && StartHour == jalrofenTimeInterval.StartHour && StartMinute == jalrofenTimeInterval.StartMinute && EndHour == jalrofenTimeInterval.EndHour && EndMinute == jalrofenTimeInterval.EndMinute;
        }

        /// <summary>
        /// Combines the six fields by XOR, starting from int.MaxValue. Equal intervals always hash
        /// alike, and XOR also makes 08:00-18:00 and 18:00-08:00 hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int num = int.MaxValue;
            num = (num ^ StartDayOfWeek.GetHashCode());
            num = (num ^ EndDayOfWeek.GetHashCode());
            num = (num ^ StartHour.GetHashCode());
            num = (num ^ StartMinute.GetHashCode());
            num = (num ^ EndHour.GetHashCode());
            return num ^ EndMinute.GetHashCode();
        }

        /// <summary>
        /// Produces text such as "(1-5) 08:00 - 18:00", with hours and minutes padded to two
        /// digits.
        /// </summary>
        public override string ToString()
        {
            return $"({StartDayOfWeek}-{EndDayOfWeek}) {StartHour:D2}:{StartMinute:D2} - {EndHour:D2}:{EndMinute:D2}";
        }
    }
}
