/*
 * Records the cards and day schedules the driver has written into a controller, so they can be
 * saved as strings and restored. The constructor parses the packed params, and PackCards and
 * PackSchedules produce the same format again. Card slots come from a counter that only grows
 * until ClearCards. Schedule slots reuse the lowest free position.
 */
namespace NoderEw2.NoderEw2Run.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ITV.Misc;

    /// <summary>A card area is full: the driver must rewrite every account into the other area.</summary>
    internal class NeedToOverwriteAllUsersException : Exception
    {
    }

    internal class CardInMemory
    {
        internal ulong Code { get; set; }
        internal ulong Facility { get; set; }
        internal int Position { get; set; }

        /// <summary>
        /// Orders by Facility, then by Code, for use with List.Sort. For example, (facility 1, code
        /// 900) sorts before (facility 2, code 5).
        /// </summary>
        internal static int Compare(CardInMemory a, CardInMemory b) =>
            a.Facility != b.Facility ? a.Facility.CompareTo(b.Facility) : a.Code.CompareTo(b.Code);
    }

    /// <summary>Up to two intervals of a day; 6 bytes: four 12-bit minute-of-day values (0 = none).</summary>
    internal class ScheduleInMemory
    {
        internal TimeSpan? Start1 { get; set; }
        internal TimeSpan? End1 { get; set; }
        internal TimeSpan? Start2 { get; set; }
        internal TimeSpan? End2 { get; set; }
        internal int Position { get; set; }

        /// <summary>
        /// A missing bound becomes 0. So an unset time and midnight (0 minutes) compare equal and
        /// pack to the same bytes.
        /// </summary>
        private int[] minutes => new[] { Start1, End1, Start2, End2 }.Select(t => t.HasValue ? (int)t.Value.TotalMinutes : 0).ToArray();

        internal bool IsEqual(ScheduleInMemory other) => minutes.SequenceEqual(other.minutes);

        internal byte[] GetIntervalBytes()
        {
            var m = minutes;
            // Packs pairs of 12-bit values. For example, 480 (0x1E0) and 1020 (0x3FC) give 0xE0,
            // 0xC1, 0x3F: the low byte of the first, then its top nibble with the second's low
            // nibble, then the second's upper 8 bits. Minute-of-day values up to 1440 fit in 12
            // bits.
            return new[] { (byte)m[0], (byte)((m[0] >> 8) | (m[1] << 4)), (byte)(m[1] >> 4), (byte)m[2], (byte)((m[2] >> 8) | (m[3] << 4)), (byte)(m[3] >> 4) };
        }
    }

    /// <summary>
    /// What the driver wrote into a controller. Card positions are handed out in order and not reused,
    /// so removals leave holes; the index area (0x5000 bytes, 2 per card after a 2-byte count) bounds them.
    /// Kept in the controller's _cards / _schedules / _max_card_position params.
    /// </summary>
    internal class Memory
    {
        /// <summary>
        /// (0x5000 - 2) / 2 = 10239 card slots.
        /// </summary>
        internal const int MAX_CARDS = (0x5000 - 2) / 2;

        /// <summary>
        /// (0x304A80 - 0x304828) / 6 = 600 / 6 = 100, minus 2 gives 98.
        /// </summary>
        internal const int MAX_SCHEDULES = (0x304A80 - 0x304828) / 6 - 2;

        internal Memory(Msg parameters)
        {
            // A missing or unparsable value leaves MaxCardPosition at 0.
            if (parameters.ContainsParam("_max_card_position") && int.TryParse(parameters.GetParam("_max_card_position"), out var max)) MaxCardPosition = max;
            // Each entry is "code:facility:position", for example "1000:5:3". A malformed number
            // makes ulong.Parse or int.Parse throw.
            if (parameters.ContainsParam("_cards"))
                Cards.AddRange(split(parameters.GetParam("_cards")).Select(p => new CardInMemory { Code = ulong.Parse(p[0]), Facility = ulong.Parse(p[1]), Position = int.Parse(p[2]) }));
            // Each entry has four minute fields and a position, and an empty field means no time.
            // For example, "480:1020:::0" is 08:00–17:00 in slot 0.
            if (parameters.ContainsParam("_schedules"))
                Schedules.AddRange(split(parameters.GetParam("_schedules")).Select(p => new ScheduleInMemory
                    { Start1 = time(p[0]), End1 = time(p[1]), Start2 = time(p[2]), End2 = time(p[3]), Position = int.Parse(p[4]) }));
        }

        internal List<CardInMemory> Cards { get; } = new List<CardInMemory>();
        internal List<ScheduleInMemory> Schedules { get; } = new List<ScheduleInMemory>();
        internal int MaxCardPosition { get; private set; }
        internal bool NeedUpdateIndexes { get; set; }

        internal void ClearCards()
        {
            // Resetting the counter makes new cards start again from position 0.
            Cards.Clear();
            MaxCardPosition = 0;
        }

        internal int GetNewPosition()
        {
            // Returns the current value and then increments it, so positions 0 to 10238 are handed
            // out. The call after that throws.
            if (MaxCardPosition >= MAX_CARDS) throw new NeedToOverwriteAllUsersException();
            return MaxCardPosition++;
        }

        internal int FindFreeSpaceForSchedule()
        {
            // Picks the lowest unused slot. For example, occupied {0,1,3} gives 2. It does not
            // check MAX_SCHEDULES.
            var p = 0;
            while (Schedules.Any(s => s.Position == p)) p++;
            return p;
        }

        internal bool IsScheduleExist(ScheduleInMemory schedule) => Schedules.Any(s => s.IsEqual(schedule));

        internal void PackCards(out string value) => value = string.Join(";", Cards.Select(c => c.Code + ":" + c.Facility + ":" + c.Position));

        internal void PackSchedules(out string value) =>
            value = string.Join(";", Schedules.Select(s => string.Join(":", new[] { s.Start1, s.End1, s.Start2, s.End2 }.Select(t => t.HasValue ? ((int)t.Value.TotalMinutes).ToString() : "")) + ":" + s.Position));

        private static IEnumerable<string[]> split(string v) => v.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split(':'));

        private static TimeSpan? time(string s) => s.Length == 0 ? null : TimeSpan.FromMinutes(int.Parse(s));
    }
}
