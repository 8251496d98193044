/*
 * Loads five reference lists from a session: access levels, time zones, time zone intervals, badge
 * types and access level reader assignments. It exposes them as read-only sequences, and ReadAsync
 * reports success as a bool instead of throwing.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SPRObjects;

namespace QuadeDor
{
    /// <summary>
    /// Holds the reference lists read from a Elrevex session; each property stays null until a
    /// successful ReadAsync.
    /// </summary>
    internal class SPRReader
    {
        /// <summary>
        /// Each access returns the list held at that moment, so a sequence fetched before a later
        /// ReadAsync still refers to the older list.
        /// </summary>
        internal IEnumerable<LNLAccessLevel> AccessLevels => _accessLevels;
        internal IEnumerable<LNLAccessLevelReaderAssignment> AccessLevelReaderAssignments => _accessLevelReaderAssignments;
        internal IEnumerable<LNLTimeZone> TimeZones => _timeZones;
        internal IEnumerable<LNLTimeZoneInterval> TimeZoneIntervals => _timeZoneIntervals;
        internal IEnumerable<LNLBadgeType> BadgeTypes => _badgeType;

        private List<LNLAccessLevel> _accessLevels;
        private List<LNLAccessLevelReaderAssignment> _accessLevelReaderAssignments;
        private List<LNLTimeZone> _timeZones;
        private List<LNLTimeZoneInterval> _timeZoneIntervals;
        private List<LNLBadgeType> _badgeType;

        /// <summary>
        /// The reads run one after another, each awaited before the next starts, with null for both
        /// filter arguments.
        /// </summary>
        internal async Task<bool> ReadAsync(IElrevexSession session, CancellationToken token)
        {
            try
            {
                _accessLevels = await APIUtils.ReadElements<LNLAccessLevel>(session, null, null);
                _timeZones = await APIUtils.ReadElements<LNLTimeZone>(session, null, null);
                _timeZoneIntervals = await APIUtils.ReadElements<LNLTimeZoneInterval>(session, null, null);
                _badgeType = await APIUtils.ReadElements<LNLBadgeType>(session, null, null);
                _accessLevelReaderAssignments = await APIUtils.ReadElements<LNLAccessLevelReaderAssignment>(session, null, null);

            }
            catch (System.Exception)
            {
                // Any failure returns false, but lists read before the failure keep their new
                // values while the rest stay as they were, which is null on a first call. For
                // example, a failure on badge types leaves the first three lists fresh.
                return false;
            }
            return true;
        }
    }
}
