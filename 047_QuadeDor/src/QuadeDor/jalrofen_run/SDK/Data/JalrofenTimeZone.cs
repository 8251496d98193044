/*
 * Groups time intervals under a string code. CheckOverlaps removes zero-length intervals and then
 * repeatedly drops or merges intervals according to JalrofenTimeInterval.Check until no change is
 * made. An emptied set is refilled with the shared Never interval. Equality and hashing look only
 * at the intervals, never at Code.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor.jalrofen_run.SDK.Data
{
    internal class JalrofenTimeZone
    {
        /// <summary>
        /// Codes for the shared Never and Always zones; ToString prints them before the intervals.
        /// </summary>
        private static readonly string NEVER = "----";
        private static readonly string ALWAYS = "****";
        internal string Code { get; private set; }
        internal HashSet<JalrofenTimeInterval> Intervals { get; private set; }

        /// <summary>
        /// Never and Always are single static instances whose Intervals sets can still be changed
        /// by any caller holding them.
        /// </summary>
        internal static readonly JalrofenTimeZone Never = new JalrofenTimeZone(NEVER) {
            Intervals = new HashSet<JalrofenTimeInterval>
            {
                new JalrofenTimeInterval(0, 0, 0, 0)
            }
        };

        internal static readonly JalrofenTimeZone Always = new JalrofenTimeZone(ALWAYS)
        {
            Intervals = new HashSet<JalrofenTimeInterval>
            {
                new JalrofenTimeInterval(0, 0, 24, 0)
            }
        };

        public JalrofenTimeZone(string code)
        {
            Code = code;
            Intervals = new HashSet<JalrofenTimeInterval>();
        }

        /// <summary>
        /// Keeps a reference to the caller's set rather than a copy, so a later CheckOverlaps also
        /// changes that set.
        /// </summary>
        public JalrofenTimeZone(string code, HashSet<JalrofenTimeInterval> intervals)
        {
            Code = code;
            Intervals = intervals;
        }

        /// <summary>
        /// Each pass compares the first element in HashSet enumeration order with each later
        /// element, applies at most one removal or merge, and then starts again from the new first
        /// element. The loop ends once a pass changes nothing or one interval remains. The result
        /// can therefore depend on the set's enumeration order.
        /// </summary>
        internal void CheckOverlaps()
        {
            // An interval such as 08:00-08:00 has zero length and is dropped before any
            // comparison, whatever its days.
            Intervals.RemoveWhere((JalrofenTimeInterval t) => t.StartHour == t.EndHour && t.StartMinute == t.EndMinute);
            bool changed = true;
            while (Intervals.Count > 1 & changed)
            {
                changed = false;
                JalrofenTimeInterval thisInterval = Intervals.First();
                for (int i = 1; i < Intervals.Count && !changed; i++)
                {
                    JalrofenTimeInterval thatInterval = Intervals.ElementAt(i);
                    switch (thisInterval.Check(thatInterval))
                    {
                        case IntervalsCheckResult.ThatIncludesThis:
                            Intervals.Remove(thisInterval);
                            changed = true;
                            break;
                        case IntervalsCheckResult.ThisIncludesThat:
                            Intervals.Remove(thatInterval);
                            changed = true;
                            break;
                        case IntervalsCheckResult.ThatProlongsThis:
                            // The merged day range is stored in thisInterval, which stays in the
                            // set while thatInterval is removed; the opposite case below keeps
                            // thatInterval.
                            thisInterval.Prolongate(thatInterval);
                            Intervals.Remove(thatInterval);
                            changed = true;
                            break;
                        case IntervalsCheckResult.ThisProlongsThat:
                            thatInterval.Prolongate(thisInterval);
                            Intervals.Remove(thisInterval);
                            changed = true;
                            break;
                    }
                    if (changed)
                    {
                        break;
                    }
                }
            }
            // Guarantees a non-empty set: when every interval was zero-length, the shared
            // JalrofenTimeInterval.Never instance is added.
            if (Intervals.Count == 0)
            {
                Intervals.Add(JalrofenTimeInterval.Never);
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is JalrofenTimeZone))
            {
                return false;
            }
            JalrofenTimeZone jalrofenTimeZone = obj as JalrofenTimeZone;
            // SequenceEqual compares elements in the order each HashSet enumerates them, so sets
            // with the same contents but different orders can compare unequal. Code is not
            // compared.
            return Intervals.SequenceEqual(jalrofenTimeZone.Intervals);
        }

        public override int GetHashCode()
        {
            // XOR over the interval hashes does not depend on element order and ignores Code; an
            // empty set hashes to int.MaxValue.
            return Intervals.Aggregate(int.MaxValue, (int s, JalrofenTimeInterval i) => s ^ i.GetHashCode());
        }

        public override string ToString()
        {
            return Code + ": " + string.Join("; ", Intervals);
        }
    }
}
