/*
 * Keeps a process-wide registry of modes, each binding a timezone number to a set of access points
 * and arm/disarm flags. InitTimeZoneCollections fills it from SprParser's levels. UpdateMods and
 * ChangeAPs keep it in step with later zone and AP changes, reporting each change through the
 * static OnChangeMode event. Per mode, GetRuleConfig builds the rule insert packet and UpdateMode
 * reads the matching rule's row id into DataBaseID. GetDevBinds uses that id, so UpdateMode must
 * run before it.
 */
namespace QuadeDor.DeviceProtocol
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.Common;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using SharpUtils;
    using LevelAccessPoint = SharpUtils.Level.AccessPoint;

    /// <summary>
    /// Equals compares timezone ID and DRA only, so modes with different access points can still be
    /// equal.
    /// </summary>
    internal class Mode : IDateBaseObject<Mode>, IEquatable<Mode>, IDisposable
    {
        private const string GET_MODS = "select id,name from ACCESSRULES";

        /// <summary>
        /// Used by UpdateMode: zone 0 looks up the full-access rule by exact name, other zones
        /// match names starting with the |ITVTZn| tag that GetRuleConfig writes.
        /// </summary>
        private const string ITV_FILTER_FORMAT = " where name like '|ITVTZ{0}|%'";

        private const string ITV_FULL_ACC_FRMT = " where name like 'ITVFullAccess'";

        private const string DBG_STRING = "|TZ ID: {0} CastleID: {1} APS Count {2}|";

        internal const string RULE_NAME_FORMAT = "ITV.AP({0})-TZ({1}), DRA({2})";

        /// <summary>
        /// With {0} as '|' and {1} as ':', the pattern matches '|12:3|', capturing tz_id 12 and
        /// tz_bind_id 3.
        /// </summary>
        internal const string PARSE_FORMAT = "\\{0}(?<tz_id>\\d*)\\{1}(?<tz_bind_id>\\d*)\\{0}";

        /// <summary>
        /// Происходит при изменении любой зоны. В аргументах идет изменённая(удаленная, добавленная) зона
        /// </summary>
        internal static System.EventHandler<ModeChangeArgs> OnChangeMode;

        /// <summary>
        /// Список содержащий все зоны
        /// </summary>
        static List<Mode> _mods;

        /// <summary>
        /// Список независимых зон
        /// </summary>
        internal static ReadOnlyCollection<Mode> Mods { get; private set; }

        /// <summary>
        /// Taken only by removeMode.
        /// </summary>
        static object _myLock;

        /// <summary>
        /// Backing list for Aps; the operators add and remove through it, and UpdateMods replaces
        /// it along with its wrapper.
        /// </summary>
        IList<LevelAccessPoint> _aps;

        /// <summary>
        /// _timeZoneID is the zone number used as the registry key; _timeZoneIDCastle is the
        /// database row id exposed as DataBaseID.
        /// </summary>
        int _timeZoneID, _timeZoneIDCastle;

        bool _arm;

        bool _disarm;

        /// <summary>
        /// Mods wraps _mods once, so it reflects every later Add, Remove and Clear on that list.
        /// </summary>
        static Mode()
        {
            _myLock = new object();
            _mods = new List<Mode>();
            Mods = new ReadOnlyCollection<Mode>(_mods);
        }

        /// <summary>
        /// Интеллектовский обьект зоны
        /// </summary>
        public Timezone IntellectLink { get { Timezone tz; return SprParser.Get().IntellectTimeZones.TryGetValue(_timeZoneID, out tz) ? tz : null; } }

        public int DataBaseID
        {
            get { return _timeZoneIDCastle; }
            set
            {
                if (value == _timeZoneIDCastle)
                    return;
                _timeZoneIDCastle = value;
            }
        }

        /// <summary>
        /// ID зоны в интелекте
        /// </summary>
        public string IntellectID { get { return _timeZoneID.ToString(); } }

        internal int TimezoneID { get { return _timeZoneID; } }

        internal bool Arm { get { return _arm; } }

        internal bool Disarm { get { return _disarm; } }

        /// <summary>
        /// Packs the flags into 0..3: arm adds 2 and disarm adds 1, so both set gives 3.
        /// </summary>
        internal int DRA { get { return (_arm ? 2 : 0) + (_disarm ? 1 : 0); } }

        internal ReadOnlyCollection<LevelAccessPoint> Aps { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Leaves _aps and Aps null; the operators then do nothing because they check Aps for null.
        /// </summary>
        public Mode() { }

        private Mode(int tzID, bool arm, bool disarm, IList<LevelAccessPoint> aps)
        {
            // A null list becomes empty, which the zone 0 mode relies on.
            _aps = aps ?? new List<LevelAccessPoint>();
            Aps = new ReadOnlyCollection<LevelAccessPoint>(_aps);
            _timeZoneID = tzID;
            _arm = arm;
            _disarm = disarm;
        }

        /// <summary>
        /// Registers a mode unless that timezone ID is already present, returning null in that
        /// case; it raises no event itself, so callers announce it.
        /// </summary>
        internal static Mode AddMode(int tzID, bool arm, bool disarm, IList<LevelAccessPoint> aps)
        {
            if (!_mods.Exists((x) => x._timeZoneID == tzID))
            {
                Mode ms = new Mode(tzID, arm, disarm, aps);
                _mods.Add(ms);
                return ms;
            }
            return null;
        }

        /// <summary>
        /// Same duplicate check as AddMode, but the new mode is not registered.
        /// </summary>
        internal static Mode CreateMode(int tzID, bool arm, bool disarm, IList<LevelAccessPoint> aps)
        {
            return !_mods.Exists((x) => x._timeZoneID == tzID)
           ? new Mode(tzID, arm, disarm, aps)
           : null;
        }

        /// <summary>
        /// Removes only when an AP with the same Id is listed, then raises APRemoved with that Id;
        /// a null mode is returned unchanged.
        /// </summary>
        public static Mode operator -(Mode mode, LevelAccessPoint ap)
        {
            if (mode != null && mode.Aps != null && mode.Aps.FirstOrDefault((x) => x.Id == ap.Id) != null)
            {
                mode._aps.Remove(ap);
                onChangeMode(mode, ChangesType.APRemoved, ap.Id);
            }
            return mode;
        }

        /// <summary>
        /// Adds only when the list doesn't already contain the AP, then raises APAdded.
        /// </summary>
        public static Mode operator +(Mode mode, LevelAccessPoint ap)
        {
            if (mode != null && mode.Aps != null && !mode.Aps.Contains(ap))
            {
                mode._aps.Add(ap);
                onChangeMode(mode, ChangesType.APAdded, ap.Id);
            }
            return mode;
        }

        internal void Remove()
        {
            removeMode(this);
        }

        public bool Equals(Mode other)
        {
            return other._timeZoneID == _timeZoneID && other.DRA == DRA;
        }

        /// <summary>
        /// Clears the shared static list, so every mode leaves Mods, not only this one.
        /// </summary>
        public void Dispose()
        {
            _mods.Clear();
        }

        /// <summary>
        /// TZRemoved is raised before removal, so handlers still find the mode in Mods.
        /// </summary>
        private static void removeMode(Mode m)
        {
            lock (_myLock)
            {
                onChangeMode(m, ChangesType.TZRemoved, m.TimezoneID.ToString());
                _mods.Remove(m);
            }
        }

        private static void onChangeMode(Mode m, ChangesType tc, string id)
        {
            // The delegate is copied so the null check and the call see the same value.
            var handler = OnChangeMode;
            if (handler != null)
            {
                handler(m, new ModeChangeArgs(m, tc, id));
            }
        }

        /// <summary>
        /// Рулы для зон
        /// </summary>
        /// <returns> Вернет пакет конфигурации рулы (название рулы null для зоны 0) </returns>
        internal PktDb GetRuleConfig()
        {
            // Zone 5 gets the name |ITVTZ5|, the prefix UpdateMode searches for; zone 0 sends a
            // null name.
            string ruleName = string.Format("|ITVTZ{0}|", _timeZoneID);
            return new PktDbInsert(PktDbInsert.RT_RULE, TimezoneID.ToString(), _timeZoneID == 0 ? null : ruleName, DRA);
        }

        /// <summary>
        /// Rebuilds the registry without events: APs of all levels grouped by timezone and
        /// deduplicated with ec, one mode per group, then zone 0. If an AP already has timezone 0,
        /// its group creates zone 0 first and the final AddMode returns null.
        /// </summary>
        internal static void InitTimeZoneCollections(SprParser spr, IEqualityComparer<LevelAccessPoint> ec)
        {
            if (Mods.Count > 0)
            {
                _mods.Clear();
            }
            var acc_grp_tz = spr.IntellectLevels
               .SelectMany(x => x.Value.AccessPoints)
               .GroupBy(x => x.TimeZone, x => x)
               .ToDictionary(x => x.Key, x => x.Distinct(ec));

            foreach (var tz in acc_grp_tz)
            {
                AddMode(tz.Key, false, false, tz.Value.ToList());
            }
            AddMode(0, false, false, null);
        }

        internal static void UpdateMods(Timezone tz, IEqualityComparer<LevelAccessPoint> ec)
        {
            Mode curMod = Mods.FirstOrDefault((x) => x.TimezoneID == tz.Number);
            // Recomputes the zone's APs from all levels and replaces the list wholesale, so
            // earlier holders of Aps keep the old collection.
            List<LevelAccessPoint> apsForCurTz = SprParser.Get().IntellectLevels
                .SelectMany((x) => x.Value.AccessPoints.Where((y) => y.TimeZone == tz.Number))
                .Distinct(ec).ToList();

            if (curMod != null)
            {
                curMod._aps = apsForCurTz;
                curMod.Aps = new ReadOnlyCollection<LevelAccessPoint>(curMod._aps);
                onChangeMode(curMod, ChangesType.TZChanged, tz.Number.ToString());
            }
            else
            {
                var changedMode = new Mode(tz.Number, false, false, apsForCurTz);
                _mods.Add(changedMode);
                onChangeMode(changedMode, ChangesType.TZAdded, changedMode.TimezoneID.ToString());
            }
        }

        /// <summary>
        /// IsAlwaysLevel users get only zone 0; others get each mode matching an AP timezone of
        /// their levels, once each, in first-seen order, skipping timezones without a mode.
        /// </summary>
        internal static IEnumerable<Mode> GetMods(User user)
        {
            if (user.IsAlwaysLevel)
            {
                return Mods.Where((x) => x.TimezoneID == 0);
            }
            List<Mode> mods = new List<Mode>();
            foreach (var level in SprParser.Get().GetLevels(user, true))
            {
                foreach (var ap in level.AccessPoints)
                {
                    Mode curMod = Mods.FirstOrDefault((x) => ap.TimeZone == x.TimezoneID);
                    if (curMod != null && !mods.Contains(curMod))
                    {
                        mods.Add(curMod);
                    }
                }
            }
            return mods;
        }

        /// <summary>
        /// An AP whose timezone has no mode gets a new mode holding it, announced as TZAdded
        /// whatever the change type. Changes for APs also listed in another mode are skipped; the
        /// rest are applied and counted.
        /// </summary>
        internal static void ChangeAPs(List<Tuple<ChangesType, LevelAccessPoint>> changeList)
        {
            int pktCount = 0;
            foreach (var change in changeList)
            {
                Mode curMode = Mods.FirstOrDefault((x) => x.TimezoneID == change.Item2.TimeZone);
                if (curMode == null)
                {
                    Mode newMode = AddMode(change.Item2.TimeZone, false, false, new List<LevelAccessPoint>() { change.Item2 });
                    if (newMode != null)
                    {
                        onChangeMode(newMode, ChangesType.TZAdded, newMode.TimezoneID.ToString());
                    }
                }
                else if (!_mods.Exists((x) => x.Aps.Contains(change.Item2) && !ReferenceEquals(x, curMode)))
                {
                    pktCount++;
                    switch (change.Item1)
                    {
                        case ChangesType.APRemoved:
                            curMode -= change.Item2;
                            // Dropping the emptied mode raises TZRemoved after the operator's
                            // APRemoved.
                            if (curMode.Aps.Count == 0)
                            {
                                curMode.Remove();
                            }
                            break;
                        case ChangesType.APAdded:
                            curMode += change.Item2;
                            break;
                        default:
                            // Only APRemoved and APAdded are accepted here.
                            throw new Exception();
                    }
                }
            }
            // Done, with a null mode, is raised only when no change was applied.
            if (pktCount == 0)
                onChangeMode(null, ChangesType.Done, "");
      }

      /// <summary>
      /// Zone 3 with row id 17 and two APs gives |TZ ID: 3 CastleID: 17 APS Count 2|.
      /// </summary>
      public static string ToString()
        {
            if (Mods.Count > 0)
            {
                return string.Concat(Mods.Select(x => string.Format(DBG_STRING, x.TimezoneID, x.DataBaseID, x.Aps.Count)));
            }
            return "!warning! empty mods";
        }

        public Mode Parse(IList<byte> data)
        {
           throw new NotSupportedException();
        }

        /// <summary>
        /// One bind per AP that has a sphinx AP whose CoreId equals its Id; unmatched APs are left
        /// out. DataBaseID is 0 unless UpdateMode has set it.
        /// </summary>
        internal List<PktDb> GetDevBinds(IEnumerable<SphinxAp> sphinxAps)
        {
            List<PktDb> binds = new List<PktDb>();
            foreach (var ap in Aps)
            {
                var es = sphinxAps.FirstOrDefault((x) => x.CoreId == ap.Id);
                if (es != null)
                {
                    binds.Add(new PktDbInsert(PktDbInsert.RT_AP_RULE, es.ApId, DataBaseID));
                }
            }
            return binds;
        }

        internal async Task<Mode> UpdateMode(DbConnection dbConnection, CancellationToken token)
        {
            // The connection must already be open, since it is not opened here.
            if (dbConnection.State != System.Data.ConnectionState.Open)
            {
                throw new ArgumentException("MODS: DB connect was not opened");
            }

            DbCommand com = dbConnection.CreateCommand();
            if (this.IntellectID == "0")
            {
                com.CommandText = GET_MODS + ITV_FULL_ACC_FRMT;
            }
            else
            {
                com.CommandText = GET_MODS + string.Format(ITV_FILTER_FORMAT, this.IntellectID);
            }
            using (DbDataReader reader = await com.ExecuteReaderAsync(token))
            {
                // Each row overwrites DataBaseID, so the last row wins; with no rows the id stays
                // as it was.
                while (await reader.ReadAsync(token))
                {
                    var ruleName = reader.GetString(1);
                    DataBaseID = reader.GetInt32(0);
                }
            }
            return this;
        }
    }

    /// <summary>
    /// The mode is null for Done; the id is an AP Id for AP changes and the timezone number for
    /// zone changes.
    /// </summary>
    internal class ModeChangeArgs : EventArgs
    {
        internal Mode Mode { get; private set; }
  
        internal ChangesType TypeChanges { get; private set; }

        internal string OldIDChangedObj { get; private set; }

        internal ModeChangeArgs(Mode m, ChangesType tc, string oldId)
        {
            Mode = m;
            TypeChanges = tc;
            OldIDChangedObj = oldId;
        }
    }
}
