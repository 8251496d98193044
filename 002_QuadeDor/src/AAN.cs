/*
 * Runs one access controller through an SDK: it registers the controller with the parent driver,
 * polls it on a background thread and turns its reports into core messages or into calls on child
 * nodes such as readers, AIO units, areas, IVs and zone groups. Polling starts when the root
 * reports its inits and is rebuilt around driver changes, with stopPoll tearing down the thread
 * and controller before initAndRegister creates new ones. Core actions arrive in onMessage and are
 * served only while IsOnline is true. Most of them write configuration (writeCfg) or the whole
 * person and schedule database (writeSpr) as ordered command batches that stop at the first failed
 * step. Time zone, level and user changes from SprParser are pushed one at a time while online,
 * and a TimeHelper switch-over resends all time zones and records the sync date in the core.
 */
namespace QuadeDor
{
    using AplSDKCntrs;
    using AplSDKCore;
    using ITV.Misc;
    using SharpUtils;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Timers;

    /// <summary>
    /// Tree node that owns the SDK controller object (_ctrl) and its poll thread. Child nodes are
    /// found by SDK id or by Number, both to route incoming reports and to build the configuration
    /// records sent to the controller.
    /// </summary>
    internal class AAN : AplTreeBase
    {
        /// <summary>
        /// Card activation and deactivation moments are clamped into [APL_DT_MIN, APL_DT_MAX]. A
        /// missing or earlier begin becomes APL_DT_MIN, and a missing or later expiry becomes
        /// APL_DT_MAX.
        /// </summary>
        private static readonly DateTime APL_DT_MIN = new DateTime(2001, 1, 1);
        private static readonly DateTime APL_DT_MAX = new DateTime(2070, 1, 1);
        /// <summary>
        /// Levels numbered 1..ITV_LEVEL_MAX are downloaded as access-level records. Higher-numbered
        /// levels only reach the controller per person, through getPersonPrecisionTzArray and the
        /// precision branch of onLevelDynamic.
        /// </summary>
        private static readonly int ITV_LEVEL_MAX = 253;
        /// <summary>
        /// Only time zones 1..ITV_TZ_MAX are sent, and every time zone number written to the
        /// controller is offset by 2, so core time zone 125 becomes 127.
        /// </summary>
        private static readonly int ITV_TZ_MAX = 125;

        /// <summary>
        /// Set while writeSpr runs, so a second SEND_SPR reports "in progress" instead of starting
        /// again. onMessage clears it after writeSpr returns on any path, and stopPoll clears it
        /// too.
        /// </summary>
        private bool _sprWritingFlag;
        /// <summary>
        /// Card database layout built by fillCardDbCmd. writeSpr, getSelfCfg and getUserCommands
        /// all read it, so it has to be filled in onInit before any of them run.
        /// </summary>
        private AplCardDBCfgCmd _cardDbCmd;
        /// <summary>
        /// Null whenever polling is stopped; stopPoll treats null as having nothing to stop.
        /// </summary>
        private AplAANContr _ctrl;
        private TimeHelper _timeHelper;
        /// <summary>
        /// Loop condition of eventThread. stopPoll clears it to end the loop, and the thread clears
        /// it itself after an exception.
        /// </summary>
        private bool _eventThreadAlive;
        private Thread _eventThread;
        private System.Timers.Timer _zoneGroupCheckTimer;
        /// <summary>
        /// While false, the next eventProc pass requests a full system report instead of
        /// incremental events. It is set to true as soon as that request is made.
        /// </summary>
        private bool _statesReceived;

        /// <summary>
        /// Null from a (re)start until the first poll result, and again after stopPoll. True after
        /// any good event, false after a poll error or a failed single-command ExecuteAndCheck.
        /// Core commands and dynamic updates are acted on only while it is true.
        /// </summary>
        internal bool? IsOnline { get; private set; }

        internal AAN(Msg msg)
            : base(msg)
        {
            // Polling does not start here. onInitsReceived registers the controller and starts the
            // zone-group timer once the root has its inits.
            Root.OnInitsReceived += new EventHandler(this.onInitsReceived);
            // Two-second timer that refreshes zone group states. It is created stopped and is only
            // started in onInitsReceived.
            this._zoneGroupCheckTimer = new System.Timers.Timer(2000);
            this._zoneGroupCheckTimer.Elapsed += new ElapsedEventHandler(this.onZoneGroupCheckTimerElapsed);
            // The three SprParser change handlers return early until the link is online.
            SprParser.Get().OnTimeZoneDynamic += this.onTimeZoneDynamic;
            SprParser.Get().OnUserDynamic += this.onUserDynamic;
            SprParser.Get().OnLevelDynamic += this.onLevelDynamic;
            DateTime? nullable;
            DateTime dt;
            // updateSyncDateTimeInCore stores the last schedule sync in this same dd-MM-yy form.
            // If the parameter is missing or unparsable, TimeHelper is given null instead.
            if (DateTime.TryParseExact(msg.GetParam("last_tz_sync"), "dd-MM-yy", (IFormatProvider)null, DateTimeStyles.None, out dt))
            {
                this._timeHelper = new TimeHelper((DateTime?)dt, DayOfWeek.Monday);
                nullable = (DateTime?)null;
            }
            else
            {
                nullable = (DateTime?)null;
                this._timeHelper = new TimeHelper(nullable, DayOfWeek.Monday);
            }
            // A switch-over leads to a full time zone resend in updateAllSchedulesIfNecessary, but
            // only while online.
            this._timeHelper.OnSwitchOver += new EventHandler<SwitchOverEventArgs>(this.onSwitchOver);
        }

        private void onZoneGroupCheckTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a timer thread every 2 s and asks each ZoneGroup child found here to refresh
            // its states.
            base.FindAllChildren<ZoneGroup>((Predicate<ZoneGroup>) (c => true), false).ForEach((Action<ZoneGroup>) (zg => zg.UpdateStates()));
        }

        /// <summary>
        /// Finds the Area whose "region" parameter equals regionId. A blank id fails at once, and
        /// no match also returns false; in both cases area is null.
        /// </summary>
        internal bool TryGetAreaByRegionId(string regionId, out Area area)
        {
            if (string.IsNullOrWhiteSpace(regionId))
            {
                area = (Area)null;
                return false;
            }
            area = base.FindFirstChild<Area>((Predicate<Area>) (a => a.ItvParams.GetParam("region") == regionId), false);
            return area != null;
        }

        /// <summary>
        /// Polling was already stopped in beforeDriverChanged, so initAndRegister is called without
        /// a second stop.
        /// </summary>
        private void afterDriverChanged(object sender, EventArgs e)
        {
            this.initAndRegister(false);
        }

        /// <summary>
        /// Stops polling and unregisters from the old driver before it changes, then pauses one
        /// second.
        /// </summary>
        private void beforeDriverChanged(object sender, EventArgs e)
        {
            this.stopPoll(true);
        }

        /// <summary>
        /// Clearing the flag makes the poll loop request a full system report on its next pass
        /// instead of incremental events.
        /// </summary>
        internal void MakeForcedStateReport()
        {
            this._statesReceived = false;
        }

        /// <summary>
        /// Passes true so that any poll thread from an earlier registration is stopped before a new
        /// controller is created. The zone-group timer then starts.
        /// </summary>
        private void onInitsReceived(object sender, EventArgs e)
        {
            this.initAndRegister(true);
            this._zoneGroupCheckTimer.Start();
        }

        /// <summary>
        /// Undoes the constructor wiring: stops polling, the TimeHelper and the zone-group timer,
        /// and unsubscribes from root and SprParser events.
        /// </summary>
        public override void Release()
        {
            this.stopPoll(true);
            this._timeHelper.Stop();
            this._zoneGroupCheckTimer.Stop();
            // Removing a freshly created delegate works because delegate equality compares target
            // and method.
            Root.OnInitsReceived -= new EventHandler(this.onInitsReceived);
            SprParser.Get().OnTimeZoneDynamic -= this.onTimeZoneDynamic;
            SprParser.Get().OnUserDynamic -= this.onUserDynamic;
            SprParser.Get().OnLevelDynamic -= this.onLevelDynamic;
        }

        /// <summary>
        /// Hooks the parent driver's change events and builds the initial card database command
        /// that later writes depend on.
        /// </summary>
        protected override void onInit(Msg message)
        {
            base.onInit(message);
            this.GetParent<DriverBase>().AfterDriverChanged += new EventHandler(this.afterDriverChanged);
            this.GetParent<DriverBase>().BeforeDriverChanged += new EventHandler(this.beforeDriverChanged);
            this.fillCardDbCmd();
        }

        /// <summary>
        /// The card database command is rebuilt only when one of these four parameters changed;
        /// other parameter edits keep the existing command object.
        /// </summary>
        protected override void onSetParams(Msg oldParams)
        {
            if (Utils.IsParamChanged(oldParams, this.ItvParams, "al_use_6")
             || Utils.IsParamChanged(oldParams, this.ItvParams, "al_use_32")
             || Utils.IsParamChanged(oldParams, this.ItvParams, "apb_use")
             || Utils.IsParamChanged(oldParams, this.ItvParams, "pin_type"))
                this.fillCardDbCmd();
        }

        /// <summary>
        /// This handler does not release the switch-over flag, so when the controller is offline,
        /// eventProc's call to updateAllSchedulesIfNecessary on reconnect can still act on it.
        /// </summary>
        private void onSwitchOver(object sender, SwitchOverEventArgs e)
        {
            if (this.IsOnline.HasValue && this.IsOnline.Value)
                this.updateAllSchedulesIfNecessary();
        }

        /// <summary>
        /// Stores today's date in the core as LAST_TZ_SYNC, as day, month and two-digit year, the
        /// format the constructor parses back from "last_tz_sync".
        /// </summary>
        private void updateSyncDateTimeInCore()
        {
            Msg msg = new Msg(this.CoreType, this.CoreId, "LAST_TZ_SYNC");
            msg.SetParam("sync_date", DateTime.Now.Date.ToString("dd-MM-yy"));
            AplTreeBase.SendMessage(msg);
        }

        /// <summary>
        /// Resends every time zone numbered 1..ITV_TZ_MAX, but only when TimeHelper has flagged a
        /// switch-over. The flag is released before the batch is sent, whatever the outcome, and
        /// only a fully successful batch updates the sync date in the core.
        /// </summary>
        private void updateAllSchedulesIfNecessary()
        {
            if (!this._timeHelper.SwitchOverFlag)
                return;
            this._timeHelper.ReleaseSwitchOverFlag(DateTime.Now);
            if (this.ExecuteMultipleAndCheck(SprParser.Get().IntellectTimeZones.Values.ToList<Timezone>().FindAll((Predicate<Timezone>)(t =>
                 t != null
                 && (int)t.Number >= 1
                 && (int)t.Number <= AAN.ITV_TZ_MAX)).Select<Timezone, AplMsg>((Func<Timezone, AplMsg>)(l => (AplMsg)this.getTimeZoneCommand(l, false))).ToList<AplMsg>(), apl2_run.Properties.Resources.AANSprTimezones))
                this.updateSyncDateTimeInCore();
        }

        /// <summary>
        /// Builds the controller record for one time zone, numbered tz.Number + 2, so time zone 1
        /// becomes 3. A removal sends the same number with no intervals. Otherwise regular and
        /// shift-work intervals are merged by time, and at most the first seven are sent, numbered
        /// 0..6; any further intervals are dropped.
        /// </summary>
        private AplTimeZoneCfgCmd getTimeZoneCommand(Timezone tz, bool removing)
        {
            AplTimeZoneCfgCmd aplTimeZoneCfgCmd = new AplTimeZoneCfgCmd();
            aplTimeZoneCfgCmd.TZNumber = (byte)(tz.Number + 2);
            if (removing)
            {
                aplTimeZoneCfgCmd.IntervalsArray = new List<object>().ToArray();
                return aplTimeZoneCfgCmd;
            }
            List<object> list = new List<object>();
            List<Timezone.Interval> intervalList = new List<Timezone.Interval>((IEnumerable<Timezone.Interval>)tz.Intervals);
            intervalList.AddRange(tz.ShiftworkIntervals.Select<Timezone.ShiftworkInterval, Timezone.Interval>((Func<Timezone.ShiftworkInterval, Timezone.Interval>)(shi => Timezone.Interval.FromShiftwork(shi))));
            intervalList = Timezone.Interval.MergeByTime(intervalList);
            for (byte num = 0; num < (byte)7 && (int)num < intervalList.Count; ++num)
            {
                Timezone.Interval interval = intervalList[(int)num];
                AplTZInterval aplTzInterval1 = new AplTZInterval();
                aplTzInterval1.IntervalNumber = num;
                aplTzInterval1.StartHour = (byte)interval.BeginTime.Hour;
                aplTzInterval1.StartMinute = (byte)interval.BeginTime.Minute;
                aplTzInterval1.EndHour = (byte)interval.EndTime.Hour;
                aplTzInterval1.EndMinute = (byte)interval.EndTime.Minute;
                // Bit 7 (value 128) of Day sets the holiday flag. The low byte also becomes eight
                // Days booleans in BitArray order, least significant bit first. For example, Day
                // 0x83 gives Holiday1 true and Days true,true,false,false,false,false,false,true.
                aplTzInterval1.Holiday1 = (interval.Day & 128) != 0;
                aplTzInterval1.Days = new BitArray(new byte[1]
                {
          (byte) ((uint) interval.Day & (uint) byte.MaxValue)
                }).Cast<object>().ToArray<object>();
                list.Add(aplTzInterval1);
            }
            aplTimeZoneCfgCmd.IntervalsArray = list.ToArray();
            return aplTimeZoneCfgCmd;
        }

        /// <summary>
        /// Builds an access-level record numbered level.Number + 2, with one time zone byte per
        /// reader SDK id slot, all defaulting to 1. A removal sends this all-default array. A slot
        /// is overwritten only by an AIM reader access point whose time zone is -1 or a known core
        /// time zone, and whose reader exists with SDKId up to MAX_SDK_ID.
        /// </summary>
        private AplAccessLevelCfgCmd getLevelCommand(Level level, bool removing)
        {
            byte[] tzArray = Enumerable.Repeat<byte>((byte)1, (int)Utils.SDK_ID_COUNT).ToArray<byte>();
            AplAccessLevelCfgCmd aplAccessLevelCfgCmd = new AplAccessLevelCfgCmd();
            aplAccessLevelCfgCmd.ALNumber = (byte)(level.Number + 2);
            if (!removing)
            {
                List<AIMReader> list = this.FindAllChildren<AIMReader>((Predicate<AIMReader>)(r => (int)r.SDKId <= (int)Utils.MAX_SDK_ID), true);
                foreach (Level.AccessPoint ap in level.AccessPoints.Where<Level.AccessPoint>((Func<Level.AccessPoint, bool>)(ap => ap.Type == "APL2_AIM_READER"
                    && (ap.TimeZone == -1 || SprParser.Get().IntellectTimeZones.ContainsKey(ap.TimeZone)))))
                {
                    AIMReader aimReader = list.FirstOrDefault<AIMReader>((Func<AIMReader, bool>)(r => r.CoreId == ap.Id));
                    if (aimReader != null && (int)aimReader.SDKId <= (int)Utils.MAX_SDK_ID)
                    {
                        // Slot values by ap.TimeZone: -2 gives 1, -1 gives 2, a number above
                        // ITV_TZ_MAX gives 1, and anything else gives TimeZone + 2. So reader 5
                        // with time zone 10 sets tzArray[5] = 12.
                        switch (ap.TimeZone)
                        {
                            case -2:
                                tzArray[(int)aimReader.SDKId] = (byte)1;
                                continue;
                            case -1:
                                tzArray[(int)aimReader.SDKId] = (byte)2;
                                continue;
                            default:
                                tzArray[(int)aimReader.SDKId] = ap.TimeZone > AAN.ITV_TZ_MAX ? (byte)1 : (byte)(ap.TimeZone + 2);
                                continue;
                        }
                    }
                }
            }
            aplAccessLevelCfgCmd.TZArray = tzArray.Cast<object>().ToArray<object>();
            return aplAccessLevelCfgCmd;
        }

        /// <summary>
        /// Reads per-person options from the "apl2_ext" extended parameter. An entry keyed by this
        /// controller's own guid in the sub-organisation data wins over one keyed by the root guid
        /// in the organisation data. An unparsable guid on either node, a missing entry or a null
        /// entry all yield default PersonOptions.
        /// </summary>
        private PersonOptions getUserExOptions(User user)
        {
            string str = user.ExtendedParams["apl2_ext"];
            Dictionary<Guid, PersonOptions> orgData;
            Dictionary<Guid, PersonOptions> subOrgData;
            PersonOptionsExtractor.Extract(str, out orgData, out subOrgData);
            Guid rootGuid;
            if (!Guid.TryParse(this.GetParent<Root>().ItvParams.GetParam("guid"), out rootGuid))
                return new PersonOptions();
            Guid ownGuid;
            if (!Guid.TryParse(this.ItvParams.GetParam("guid"), out ownGuid))
                return new PersonOptions();
            PersonOptions personOptions;
            if (!subOrgData.TryGetValue(ownGuid, out personOptions) && !orgData.TryGetValue(rootGuid, out personOptions))
                return new PersonOptions();
            if (personOptions == null)
                return new PersonOptions();
            return personOptions;
        }

        /// <summary>
        /// Sets the escort group to Number + 1 of the child whose guid matches, so child 0 gives 1.
        /// When no child matches, or its Number is not below GetMaxCount, the caller's value is
        /// left unchanged (0 in getUserCommands).
        /// </summary>
        private void updateVisEscortGroupValue<T>(Guid expectedGuid, ref byte visExcortGroupValue) where T : AplTreeBase, IAplNumbered
        {
            T child = this.FindFirstChild<T>((Predicate<T>)(c => c.ItvParams.GetParamAsGuid("guid") == expectedGuid), false);
            if ((object)child == null || (int)child.Number >= child.GetMaxCount())
                return;
            visExcortGroupValue = (byte)((uint)child.Number + 1U);
        }

        /// <summary>
        /// Builds the per-reader time zone array for levels numbered above ITV_LEVEL_MAX, which are
        /// not downloaded as access levels. It uses only AIM reader points with time zone -1, or a
        /// known time zone up to ITV_TZ_MAX, on a reader with SDKId up to MAX_SDK_ID. Time zone -1
        /// maps to 2 and any other zone to zone + 2.
        /// </summary>
        internal byte[] getPersonPrecisionTzArray(User user)
        {
            SprParser parser = SprParser.Get();
            // Reader CoreIds must be unique here, because ToDictionary throws on a duplicate key.
            Dictionary<string, byte> readerIdToSDKId = this.FindAllChildren<AIMReader>((Predicate<AIMReader>)(r => (int)r.SDKId <= (int)Utils.MAX_SDK_ID), true).ToDictionary<AIMReader, string, byte>((Func<AIMReader, string>)(k => k.CoreId), (Func<AIMReader, byte>)(v => v.SDKId));
            List<ReaderTzPair<byte, byte>> list = parser.GetLevels(user, true).Where<Level>((Func<Level, bool>)(l => l.Number > AAN.ITV_LEVEL_MAX)).SelectMany<Level, Level.AccessPoint>((Func<Level, IEnumerable<Level.AccessPoint>>)(l => l.AccessPoints)).Where<Level.AccessPoint>((Func<Level.AccessPoint, bool>)(ap => ap.Type == "APL2_AIM_READER"
         && (ap.TimeZone == -1 || (int)ap.TimeZone <= AAN.ITV_TZ_MAX))).Where<Level.AccessPoint>((Func<Level.AccessPoint, bool>)(ap => (ap.TimeZone == -1 || parser.IntellectTimeZones.ContainsKey(ap.TimeZone)) && readerIdToSDKId.ContainsKey(ap.Id))
         ).Select<Level.AccessPoint, ReaderTzPair<byte, byte>>((Func<Level.AccessPoint, ReaderTzPair<byte, byte>>)(ap => new ReaderTzPair<byte, byte>((byte)(ap.TimeZone == -1 ? 2 : ap.TimeZone + 2), readerIdToSDKId[ap.Id]))).ToList<ReaderTzPair<byte, byte>>();
            // One byte per reader slot, defaulting to 1. A reader with SDK id n is written at
            // index n; for example reader 4 under timezone 7 sets result[4] = 9.
            byte[] result = Enumerable.Repeat<byte>((byte)1, (int)Utils.SDK_ID_COUNT).ToArray<byte>();
            // Pairs are applied in level order, so when several precision levels name the same
            // reader, the last one wins.
            list.ForEach((Action<ReaderTzPair<byte, byte>>)(ap => result[(int)ap.SDKId] = ap.EvmeriaTz));
            return result;
        }

        /// <summary>
        /// Returns one delete command per usable card when removing, and otherwise one add/modify
        /// command per usable card. A card is usable when its code parses as uint and, with
        /// CardShowType 0, its facility parses too. CardShowType 1 sends the code as is; any other
        /// type packs facility and code into 16 bits each, so facility 12 with code 345 becomes 12
        /// &lt;&lt; 16 | 345 = 786777.
        /// </summary>
        private List<AplMsg> getUserCommands(User user, bool removing)
        {
            int cardShowType = this.GetParent<Root>().CardShowType;
            List<AplMsg> aplMsgList = new List<AplMsg>();
            PersonOptions userExOptions = this.getUserExOptions(user);
            foreach (User.Card card in (IEnumerable<User.Card>)user.Cards)
            {
                uint facility = 0;
                uint code = 0;
                bool hasCode = !string.IsNullOrEmpty(card.Code) && uint.TryParse(card.Code, out code);
                bool hasFacility = !string.IsNullOrEmpty(card.Facility) && uint.TryParse(card.Facility, out facility);
                if (hasCode && (cardShowType != 0 || hasFacility))
                {
                    uint cardNumber = cardShowType == 1 ? code : (uint)(((int)facility & (int)ushort.MaxValue) << 16 | (int)code & (int)ushort.MaxValue);
                    if (removing)
                    {
                        AplDeleteCardCmd aplDeleteCardCmd = new AplDeleteCardCmd();
                        aplDeleteCardCmd.CardNumber = cardNumber;
                        aplMsgList.Add(aplDeleteCardCmd);
                    }
                    else
                    {
                        byte visEscortGroup = 0;
                        // VisEscortType 2 looks the group up among VisList children, and types 1
                        // and 3 among VisGroup children. Any other type keeps group 0.
                        switch (userExOptions.VisEscortType)
                        {
                            case 2:
                                this.updateVisEscortGroupValue<VisList>(userExOptions.VisEscortGroupGuid, ref visEscortGroup);
                                break;
                            case 1:
                            case 3:
                                this.updateVisEscortGroupValue<VisGroup>(userExOptions.VisEscortGroupGuid, ref visEscortGroup);
                                break;
                        }
                        AplAddModifyCardCmd aplAddModifyCardCmd = new AplAddModifyCardCmd();
                        aplAddModifyCardCmd.RecordCfg = this._cardDbCmd;
                        aplAddModifyCardCmd.CardNumber = cardNumber;
                        aplAddModifyCardCmd.HostCheckBeforeDenied = userExOptions.HostCheckBeforeDenied;
                        aplAddModifyCardCmd.HostCheckBeforeGrant = userExOptions.HostCheckBeforeGrant;
                        aplAddModifyCardCmd.APBExempt = !user.IsApb;
                        aplAddModifyCardCmd.UseLongTimes = userExOptions.UseLongTimes;
                        aplAddModifyCardCmd.AplIssueCode = (byte)2;
                        aplAddModifyCardCmd.UpdateCardAPB = true;
                        aplAddModifyCardCmd.AllowOnePass = userExOptions.AllowOnePass;
                        // The PIN is sent only if it has at most six characters, all digits.
                        // "1234" is kept, while "12a4" or "1234567" become empty. An empty PIN
                        // passes both checks and stays empty.
                        aplAddModifyCardCmd.PIN = user.PinCode.Length <= 6 && user.PinCode.All<char>((Func<char, bool>)(c => char.IsDigit(c))) ? user.PinCode : string.Empty;
                        aplAddModifyCardCmd.VisEscortType = userExOptions.VisEscortType;
                        aplAddModifyCardCmd.VisEscortGroup = visEscortGroup;
                        // Begin and expiry each fill both the date and the time field of the
                        // command. A begin that is missing or not after APL_DT_MIN becomes
                        // APL_DT_MIN, and an expiry that is missing or not before APL_DT_MAX
                        // becomes APL_DT_MAX.
                        bool hasBegin = user.Begin.HasValue && user.Begin.Value > AAN.APL_DT_MIN;
                        aplAddModifyCardCmd.ActDate = hasBegin ? user.Begin.Value : AAN.APL_DT_MIN;
                        aplAddModifyCardCmd.ActTime = hasBegin ? user.Begin.Value : AAN.APL_DT_MIN;
                        bool hasExpired = user.Expired.HasValue && user.Expired.Value < AAN.APL_DT_MAX;
                        aplAddModifyCardCmd.DeactDate = hasExpired ? user.Expired.Value : AAN.APL_DT_MAX;
                        aplAddModifyCardCmd.DeactTime = hasExpired ? user.Expired.Value : AAN.APL_DT_MAX;
                        List<byte> al6;
                        List<byte> al32;
                        // The extra level lists follow the 6/32 access level switches of the
                        // current card database command. A changed al_use_6 or al_use_32 therefore
                        // takes effect only after onSetParams has rebuilt that command.
                        aplAddModifyCardCmd.AL = Utils.GetExtraLevels(user, _cardDbCmd.Use6AccLevels, _cardDbCmd.Use32AccLevels, out al6, out al32);
                        aplAddModifyCardCmd.Add6AL = al6.Cast<object>().ToArray<object>();
                        aplAddModifyCardCmd.Add32AL = al32.Cast<object>().ToArray<object>();
                        // Per-reader time zones from precision levels, one byte per SDK id slot.
                        aplAddModifyCardCmd.CtrlTZList = this.getPersonPrecisionTzArray(user).Cast<object>().ToArray<object>();
                        aplMsgList.Add(aplAddModifyCardCmd);
                    }
                }
            }
            return aplMsgList;
        }

        /// <summary>
        /// Turns every core holiday into an entry marked Type1. The first holiday is traced when
        /// the list is not empty.
        /// </summary>
        private AplSetHolidaysCfgCmd getHolidaysCommand()
        {
            if (SprParser.Get().IntellectHolidays.Count > 0)
                Trace.WriteLine("apl2. holiday " + SprParser.Get().IntellectHolidays.First<DateTime>().ToString());
            AplSetHolidaysCfgCmd setHolidaysCfgCmd = new AplSetHolidaysCfgCmd();
            setHolidaysCfgCmd.HolidaysArray = SprParser.Get().IntellectHolidays.Select<DateTime, AplHolidayEntry>((Func<DateTime, AplHolidayEntry>)(ih =>
            {
                AplHolidayEntry aplHolidayEntry1 = new AplHolidayEntry();
                aplHolidayEntry1.Date = ih;
                aplHolidayEntry1.Type1 = true;
                aplHolidayEntry1.Type2 = false;
                return aplHolidayEntry1;
            })).Cast<object>().ToArray<object>();
            return setHolidaysCfgCmd;
        }

        /// <summary>
        /// Downloads the whole person and schedule database in a fixed order: holidays; time zones;
        /// reader downloads for access levels 1..255; the two predefined levels plus core levels
        /// 1..ITV_LEVEL_MAX; the card database layout; and finally the cards of every currently
        /// valid user. Each step reports its own CMD_SUCCESS or CMD_FAILED, and the first failure
        /// ends the download.
        /// </summary>
        private void writeSpr()
        {
            if (this._sprWritingFlag)
            {
                this.SendSysMessage(apl2_run.Properties.Resources.CtrlSprInPregress);
            }
            else
            {
                this._sprWritingFlag = true;
                SprParser sprParser = SprParser.Get();
                if (!this.ExecuteAndCheck((AplMsg)this.getHolidaysCommand(), apl2_run.Properties.Resources.AANSprHolidays))
                    return;
                // Time zones go through the same filter and record builder as
                // updateAllSchedulesIfNecessary.
                if (!this.ExecuteMultipleAndCheck(sprParser.IntellectTimeZones.Values.ToList<Timezone>().FindAll((Predicate<Timezone>)(t =>
                     t != null
                     && (int)t.Number >= 1
                     && (int)t.Number <= AAN.ITV_TZ_MAX)).Select<Timezone, AplMsg>((Func<Timezone, AplMsg>)(l => (AplMsg)this.getTimeZoneCommand(l, false))).ToList<AplMsg>(), apl2_run.Properties.Resources.AANSprTimezones))
                    return;
                // Once all time zones are in, the pending switch-over is cleared and today's date
                // is recorded in the core, even if later steps fail.
                this._timeHelper.ReleaseSwitchOverFlag(System.DateTime.Now);
                this.updateSyncDateTimeInCore();
                // Every access level 1..255 gets a reader map with all SDK id slots set to true.
                if (!this.ExecuteMultipleAndCheck(Enumerable.Range(1, (int)byte.MaxValue).Select<int, AplMsg>((Func<int, AplMsg>)(l =>
                {
                    AplReaderDownloadCfgCmd aplReaderDownloadCfgCmd1 = new AplReaderDownloadCfgCmd();
                    aplReaderDownloadCfgCmd1.ALNumber = (byte)l;
                    aplReaderDownloadCfgCmd1.MapArray = Enumerable.Repeat<bool>(true, (int)Utils.SDK_ID_COUNT).Cast<object>().ToArray<object>();
                    return (AplMsg)aplReaderDownloadCfgCmd1;
                })).ToList<AplMsg>(), apl2_run.Properties.Resources.AANSprDLDLevels))
                    return;
                // The two predefined level commands go first, in the same batch as the core
                // levels.
                List<AplMsg> commands = new List<AplMsg>()
                {
                    (AplMsg) SprUtils.LevelAlwaysCmd,
                    (AplMsg) SprUtils.LevelDeniedCmd
                };
                commands.AddRange(sprParser.IntellectLevels.Values.ToList<Level>().FindAll((Predicate<Level>)(l => (int)l.Number >= 1
                  && (int)l.Number <= AAN.ITV_LEVEL_MAX)).Select<Level, AplMsg>((Func<Level, AplMsg>)(l => (AplMsg)this.getLevelCommand(l, false))));
                if (!this.ExecuteMultipleAndCheck(commands, apl2_run.Properties.Resources.AANSprLevels))
                    return;
                // The card database layout is written before any card, and the card commands below
                // carry this same object as RecordCfg.
                if (!this.ExecuteAndCheck((AplMsg)this._cardDbCmd, apl2_run.Properties.Resources.AANSprDBCfg))
                    return;
                List<AplMsg> aplMsgList = new List<AplMsg>();
                // A user is downloaded only if not blocked, not never-level, holding at least one
                // card, and with now inside [Begin, Expired], where a missing bound is open. Users
                // outside that window are skipped, not deleted.
                foreach (User user in sprParser.IntellectUsers.Values)
                {
                    if (!user.IsBlocked
                     && !user.IsNeverLevel
                     && user.Cards.Count > 0
                     && ((!user.Begin.HasValue || user.Begin.Value <= System.DateTime.Now)
                     && (!user.Expired.HasValue || user.Expired.Value >= System.DateTime.Now)))
                        aplMsgList.AddRange((IEnumerable<AplMsg>)this.getUserCommands(user, false));
                }
                // The step label ends with the number of card commands, not the number of users.
                if (!this.ExecuteMultipleAndCheck(aplMsgList, apl2_run.Properties.Resources.AANSprUsersTotal + aplMsgList.Count.ToString()))
                    return;
                this.SendSysMessage(apl2_run.Properties.Resources.AANSprResultOk);
            }
        }

        /// <summary>
        /// Builds the four fixed card formats, the custom formats 4..7 from getFormat, and the two
        /// format lists. Formats 0 and 2 read 26 card bits, and 1 and 3 read 32. With ParityInCard,
        /// formats 0 and 1 take all bits as the card number, while 2 and 3 skip the first bit and
        /// take 24 or 30 bits; without it, the two pairs swap roles.
        /// </summary>
        private List<AplMsg> getCardFormatsCmds()
        {
            AplCardFormatCfgCmd format0Cmd = new AplCardFormatCfgCmd();
            format0Cmd.CardNumberOffset = 0;
            format0Cmd.FormatNumber = 0;
            format0Cmd.FormatType = (byte)1;
            format0Cmd.W_BitsForEven=0;
            format0Cmd.W_BitsForOdd=0;
            format0Cmd.FCValue = 0;
            format0Cmd.W_IndexFCBegin = 0;
            format0Cmd.W_NumBitsInFC = 0;
            format0Cmd.W_BitsOnCard = (byte)26;
            AplCardFormatCfgCmd format1Cmd = new AplCardFormatCfgCmd();
            format1Cmd.CardNumberOffset = 0;
            format1Cmd.FormatNumber = 1;
            format1Cmd.FormatType = (byte)1;
            format1Cmd.W_BitsForEven = 0;
            format1Cmd.W_BitsForOdd = 0;
            format1Cmd.FCValue = 0;
            format1Cmd.W_IndexFCBegin = 0;
            format1Cmd.W_NumBitsInFC = 0;
            format1Cmd.W_BitsOnCard = (byte)32;
            AplCardFormatCfgCmd format2Cmd = new AplCardFormatCfgCmd();
            format2Cmd.FormatNumber = 2;
            format2Cmd.FormatType = (byte)1;
            format2Cmd.CardNumberOffset = 0;
            format2Cmd.W_BitsForOdd = 0;
            format2Cmd.W_BitsForEven = 0;
            format2Cmd.FCValue = 0;
            format2Cmd.W_IndexFCBegin = 0;
            format2Cmd.W_NumBitsInFC = 0;
            format2Cmd.W_BitsOnCard = (byte)26;
            AplCardFormatCfgCmd format3Cmd = new AplCardFormatCfgCmd();
            format3Cmd.FormatNumber = 3;
            format3Cmd.FormatType = (byte)1;
            format3Cmd.CardNumberOffset = 0;
            format3Cmd.W_BitsForOdd=0;
            format3Cmd.W_BitsForEven=0;
            format3Cmd.FCValue = 0;
            format3Cmd.W_IndexFCBegin = 0;
            format3Cmd.W_NumBitsInFC = 0;
            format3Cmd.W_BitsOnCard = (byte)32;
            if (this.GetParent<Root>().ParityInCard)
            {
                format0Cmd.W_IndexCardNumberBegin = 0;
                format0Cmd.W_NumBitsInCardNumber = (byte)26;
                format1Cmd.W_IndexCardNumberBegin = 0;
                format1Cmd.W_NumBitsInCardNumber = (byte)32;
                format2Cmd.W_IndexCardNumberBegin = (byte)1;
                format2Cmd.W_NumBitsInCardNumber = (byte)24;
                format3Cmd.W_IndexCardNumberBegin = (byte)1;
                format3Cmd.W_NumBitsInCardNumber = (byte)30;
            }
            else
            {
                format0Cmd.W_IndexCardNumberBegin = (byte)1;
                format0Cmd.W_NumBitsInCardNumber = (byte)24;
                format1Cmd.W_IndexCardNumberBegin = (byte)1;
                format1Cmd.W_NumBitsInCardNumber = (byte)30;
                format2Cmd.W_IndexCardNumberBegin = 0;
                format2Cmd.W_NumBitsInCardNumber = (byte)26;
                format3Cmd.W_IndexCardNumberBegin = 0;
                format3Cmd.W_NumBitsInCardNumber = (byte)32;
            }
            // List 0 names formats 0, 1 and 4..7, padded with repeats of 7 to eight entries. List
            // 1 names formats 2 and 3, padded with 3.
            AplCardFormatListCfgCmd list0Cmd = new AplCardFormatListCfgCmd();
            list0Cmd.ListNumber = (byte)0;
            list0Cmd.FormatsArray = new object[8]
            {
        (object) 0,
        (object) 1,
        (object) 4,
        (object) 5,
        (object) 6,
        (object) 7,
        (object) 7,
        (object) 7
            };
            AplCardFormatListCfgCmd list1Cmd = new AplCardFormatListCfgCmd();
            list1Cmd.ListNumber = (byte)1;
            list1Cmd.FormatsArray = new object[8]
            {
        (object) 2,
        (object) 3,
        (object) 3,
        (object) 3,
        (object) 3,
        (object) 3,
        (object) 3,
        (object) 3
            };
            List<AplMsg> aplMsgList1 = new List<AplMsg>()
      {
        format0Cmd,
        format1Cmd,
        format2Cmd,
        format3Cmd
      };
            List<AplCardFormatListCfgCmd> formatLists = new List<AplCardFormatListCfgCmd>()
      {
        list0Cmd,
        list1Cmd
      };
            // The lists are appended after all formats, so every format they name has already been
            // sent when writeCfg executes them in order.
            List<AplCardFormatCfgCmd> aplFormat;
            getFormat(out aplFormat);
            aplMsgList1.AddRange(aplFormat.Cast<AplMsg>());
            aplMsgList1.AddRange(formatLists.Cast<AplMsg>());
            return aplMsgList1;
        }

        /// <summary>
        /// Builds the anti-passback reset command. If "reset_apb_tz" parses as a byte in
        /// 1..ITV_TZ_MAX, the reset time zone is used and sent as value + 2, so 5 gives 7. A
        /// missing, unparsable or out-of-range value such as "0", "200" or "300" turns the time
        /// zone off and sends 127.
        /// </summary>
        private AplResetAPBCfgCmd getAPBMiscControl(bool makeReset)
        {
            byte result = 0;
            string param = this.ItvParams.GetParam("reset_apb_tz");
            if (!byte.TryParse(param, out result) || (result < (byte)1 || result > AAN.ITV_TZ_MAX))
                result = (byte)0;
            AplResetAPBCfgCmd aplResetApbCfgCmd1 = new AplResetAPBCfgCmd();
            aplResetApbCfgCmd1.MakeReset = makeReset;
            aplResetApbCfgCmd1.UseResetTZ = result != (byte)0;
            aplResetApbCfgCmd1.ResetTZ = result == (byte)0 ? (byte)127 : (byte)((uint)result + 2U);
            return aplResetApbCfgCmd1;
        }

        /// <summary>
        /// Controller-wide settings, sent first by writeCfg. They cover the miscellaneous flags
        /// with the host request timeout, the get-next timeout, a spec table mirroring the card
        /// database command (card count, PIN type, 6/32 level switches, precision access), and an
        /// anti-passback reset.
        /// </summary>
        private List<AplMsg> getSelfCfg()
        {
            List<AplMsg> aplMsgList = new List<AplMsg>();
            AplMiscFlagsCfgCmd miscFlagsCfgCmd = new AplMiscFlagsCfgCmd();
            miscFlagsCfgCmd.ActTimeOption = (byte)1;
            miscFlagsCfgCmd.UseTransactionID = true;
            miscFlagsCfgCmd.TimedAPBSettings = this.ItvParams.GetParamAsByte("timed_apb_loc");
            miscFlagsCfgCmd.HostAccReqTO = this.ItvParams.GetParamAsByte("confirm_time");
            aplMsgList.Add(miscFlagsCfgCmd);
            AplSetGetNextCmd aplSetGetNextCmd = new AplSetGetNextCmd();
            aplSetGetNextCmd.Timeout = this.ItvParams.GetParamAsByte("s_card_time");
            aplMsgList.Add(aplSetGetNextCmd);
            AplDownloadSpecTableCmd downloadSpecTableCmd = new AplDownloadSpecTableCmd();
            downloadSpecTableCmd.RecordNumber = (byte)0;
            downloadSpecTableCmd.CardsCount = this._cardDbCmd.MaxNumCards;
            downloadSpecTableCmd.CardType = (byte)4;
            downloadSpecTableCmd.PINType = this._cardDbCmd.PINType;
            downloadSpecTableCmd.Use6AL = this._cardDbCmd.Use6AccLevels;
            downloadSpecTableCmd.Use32AL = this._cardDbCmd.Use32AccLevels;
            downloadSpecTableCmd.UsePrecisionAccess = this._cardDbCmd.UsePrecAcc;
            downloadSpecTableCmd.UseFlags = true;
            aplMsgList.Add(downloadSpecTableCmd);
            aplMsgList.Add((AplMsg)this.getAPBMiscControl(true));
            return aplMsgList;
        }

        /// <summary>
        /// Returns empty format records numbered from startpoint up to count - 1. Count is the
        /// exclusive end number, so (6, 8) yields formats 6 and 7, and a startpoint at or above
        /// count yields none.
        /// </summary>
        private static List<AplCardFormatCfgCmd> writeNullAplFormat(byte startpoint, byte count)
        {
            List<AplCardFormatCfgCmd> aplCardFormatCfgCmdList = new List<AplCardFormatCfgCmd>();
            for (byte index = startpoint; (int)index < (int)count; ++index)
            {
                AplCardFormatCfgCmd aplCardFormatCfgCmd = new AplCardFormatCfgCmd();
                aplCardFormatCfgCmd.FormatNumber = index;
                aplCardFormatCfgCmdList.Add(aplCardFormatCfgCmd);
            }
            return aplCardFormatCfgCmdList;
        }

        /// <summary>
        /// Copies the bit layout of one custom format into a controller record numbered j. The
        /// result is both returned and stored in aplFormat.
        /// </summary>
        private static AplCardFormatCfgCmd getValidFormat(Cards.CustomFormats.Format format, byte j, out AplCardFormatCfgCmd aplFormat)
        {
            aplFormat = (AplCardFormatCfgCmd)null;
            AplCardFormatCfgCmd aplCardFormatCfgCmd1 = new AplCardFormatCfgCmd();
            aplCardFormatCfgCmd1.FormatNumber = j;
            aplCardFormatCfgCmd1.FormatType = (byte)1;
            aplCardFormatCfgCmd1.CardNumberOffset = (byte)0;
            aplCardFormatCfgCmd1.W_BitsOnCard = format.W_BitsOnCard;
            aplCardFormatCfgCmd1.W_BitsForEven = format.W_BitsForEven;
            aplCardFormatCfgCmd1.W_BitsForOdd = format.W_BitsForOdd;
            aplCardFormatCfgCmd1.W_NumBitsInFC = format.W_NumBitsInFC;
            aplCardFormatCfgCmd1.W_IndexFCBegin = format.W_IndexFCBegin;
            aplCardFormatCfgCmd1.W_NumBitsInCardNumber = format.W_NumBitsInCardNumber;
            aplCardFormatCfgCmd1.W_IndexCardNumberBegin = format.W_IndexCardNumberBegin;
            aplFormat = aplCardFormatCfgCmd1;
            return aplFormat;
        }

        /// <summary>
        /// Fills format slots 4..7. Only the first four custom formats are considered: invalid ones
        /// are skipped, valid ones get consecutive numbers from 4, and the remaining slots up to 7
        /// get empty records. For example, three formats with the second one invalid give slots 4
        /// and 5 from the first and third, then empty 6 and 7. With no formats card, all four slots
        /// are empty.
        /// </summary>
        private static void getFormat(out List<AplCardFormatCfgCmd> configList)
        {
            configList = (List<AplCardFormatCfgCmd>)null;
            Cards.CustomFormats.FormatsCard cachedFormatsCard = Cards.CustomFormats.CustomCard.GetFormatsCard();
            if (cachedFormatsCard == null)
            {
                configList = new List<AplCardFormatCfgCmd>((IEnumerable<AplCardFormatCfgCmd>)AAN.writeNullAplFormat((byte)4, (byte)8));
            }
            else
            {
                configList = new List<AplCardFormatCfgCmd>();
                int count = cachedFormatsCard.Formats.Length < 4 ? cachedFormatsCard.Formats.Length : 4;
                byte j = 4;
                for (byte index = 0; (int)index < count; ++index)
                {
                    if (!Cards.CustomFormats.CustomCard.CheckOnInvalidFormat(cachedFormatsCard.Formats[(int)index]))
                    {
                        AplCardFormatCfgCmd aplFormat;
                        AAN.getValidFormat(cachedFormatsCard.Formats[(int)index], j, out aplFormat);
                        configList.Add(aplFormat);
                        ++j;
                    }
                }
                Trace.WriteLine("apl2. Added valid format " + (object)configList.Count);
                configList.AddRange((IEnumerable<AplCardFormatCfgCmd>)AAN.writeNullAplFormat((byte)((uint)configList.Count + 4U), (byte)8));
            }
        }

        /// <summary>
        /// Writes the controller configuration in a fixed order and stops at the first failed step,
        /// leaving later steps unsent. The order is: own settings, visitor lists, anti-passback
        /// areas, IVs and their initial values, card formats, ports, a clear of every controller
        /// slot, the predefined levels, AIM and AIO configuration, zone-to-IV links, then zone
        /// groups. Numbered children are sent only while their Number is below GetMaxCount.
        /// </summary>
        private void writeCfg()
        {
            List<AANPort> ports = this.FindAllChildren<AANPort>(false);
            // The list overload of ExecuteAndCheck sends commands one at a time and, unlike the
            // single-command overload, does not mark the link offline on failure.
            if (!this.ExecuteAndCheck(this.getSelfCfg(), apl2_run.Properties.Resources.AANCfgParams))
                return;
            if (!this.ExecuteMultipleAndCheck(this.FindAllChildren<VisList>((Predicate<VisList>)(vl => (int)vl.Number < vl.GetMaxCount()), false).Select<VisList, AplMsg>((Func<VisList, AplMsg>)(vl => vl.GetCfgCmd())).ToList<AplMsg>(), apl2_run.Properties.Resources.AANCfgVisLists))
                return;
            if (!this.ExecuteMultipleAndCheck(this.FindAllChildren<Area>((Predicate<Area>)(area => (int)area.Number < area.GetMaxCount()), false).Select<Area, AplMsg>((Func<Area, AplMsg>)(area => area.GetCfgCmd())).ToList<AplMsg>(), apl2_run.Properties.Resources.AANCfgAPBZones))
                return;
            if (!this.ExecuteMultipleAndCheck(this.FindAllChildren<IV>((Predicate<IV>)(iv => (int)iv.Number < iv.GetMaxCount()), false).Select<IV, AplMsg>((Func<IV, AplMsg>)(iv => iv.GetCfgCmd())).ToList<AplMsg>(), apl2_run.Properties.Resources.AANCfgIV))
                return;
            // The label is empty, so the result message of this step carries no step name.
            if (!this.ExecuteMultipleAndCheck(this.FindAllChildren<IV>((Predicate<IV>)(iv => (int)iv.Number < iv.GetMaxCount()), false).Select<IV, AplMsg>((Func<IV, AplMsg>)(iv => iv.GetSetupInitialTermValuesCmd())).ToList<AplMsg>(), string.Empty))
                return;
            if (!this.ExecuteAndCheck(this.getCardFormatsCmds(), apl2_run.Properties.Resources.AANCfgCardFormats))
                return;
            if (!this.ExecuteAndCheck(ports.Select<AANPort, AplPortDuplexConfigCmd>((Func<AANPort, AplPortDuplexConfigCmd>)(p => p.GetCfgEntry())).Cast<AplMsg>().ToList<AplMsg>(), apl2_run.Properties.Resources.AANCfgPorts))
                return;
            List<AplMsg> cmds = new List<AplMsg>();
            // Sends command 0 to every controller number 0..SDK_ID_COUNT-1 before the AIM and AIO
            // configuration below.
            foreach (int addr in Enumerable.Range(0, (int)Utils.SDK_ID_COUNT))
            {
                AplContrCfgCmd aplContrCfgCmd = new AplContrCfgCmd();
                aplContrCfgCmd.ContrNumber = (byte)addr;
                aplContrCfgCmd.Command = (byte)0;
                cmds.Add(aplContrCfgCmd);
            }
            if (!this.ExecuteMultipleAndCheck(cmds, apl2_run.Properties.Resources.AANCfgClean))
                return;
            if (!this.ExecuteMultipleAndCheck(new List<AplMsg>()
      {
        (AplMsg) SprUtils.LevelAlwaysCmd,
        (AplMsg) SprUtils.LevelDeniedCmd
      }, apl2_run.Properties.Resources.AANCfgPredefLevels))
                return;
            if (!this.ExecuteAndCheck(ports.SelectMany<AANPort, AplMsg>((Func<AANPort, IEnumerable<AplMsg>>)(p => p.FindAllChildren<AIM>(false).SelectMany<AIM, AplMsg>((Func<AIM, IEnumerable<AplMsg>>)(aim => aim.GetCfgCmds())))).ToList<AplMsg>(), apl2_run.Properties.Resources.AANCfgAims))
                return;
            if (!this.ExecuteAndCheck(ports.SelectMany<AANPort, AplMsg>((Func<AANPort, IEnumerable<AplMsg>>)(p => p.FindAllChildren<AIO>(false).SelectMany<AIO, AplMsg>((Func<AIO, IEnumerable<AplMsg>>)(aio => aio.GetCfgCmds())))).ToList<AplMsg>(), apl2_run.Properties.Resources.AANCfgAios))
                return;
            List<AplZoneToIVLinkCmd> zoneToIvLinkCmdList = new List<AplZoneToIVLinkCmd>();
            // Each SV input appends its own link commands to the shared list, which is then sent
            // as one batch.
            this.FindAllChildren<SVInputBase>((Predicate<SVInputBase>)(c => true),true).ToList<SVInputBase>().ForEach((Action<SVInputBase>)(svInput => svInput.FillCfgCmds(zoneToIvLinkCmdList)));
            if (!this.ExecuteMultipleAndCheck(zoneToIvLinkCmdList.Cast<AplMsg>().ToList<AplMsg>(), apl2_run.Properties.Resources.AANCfgSVInputs))
                return;
            if (!this.ExecuteAndCheck(this.FindAllChildren<ZoneGroup>((Predicate<ZoneGroup>)(zoneGroup => (int)zoneGroup.Number < zoneGroup.GetMaxCount()), false).SelectMany<ZoneGroup, AplMsg>((Func<ZoneGroup, IEnumerable<AplMsg>>)(zoneGroup => zoneGroup.GetCfgCmds())).ToList<AplMsg>(), apl2_run.Properties.Resources.AANCfgZoneGroups))
                return;
            // Every reader re-applies its mode after the whole configuration has been written.
            this.FindAllChildren<AIMReader>((Predicate<AIMReader>)(c => c != null), true).ForEach((Action<AIMReader>)(r => r.EmulateReaderMode()));
            this.SendSysMessage(apl2_run.Properties.Resources.AANCfgSuccess);
        }

        /// <summary>
        /// Passes the report to the first descendant of type T whose SDKId equals the event's
        /// UNumber, and returns whether one was found. That result lets processStateReport try AIM
        /// before AIO.
        /// </summary>
        private bool redirectToSDKReportObject<T>(AplEvent stateEvent) where T : AplTreeBase, ISDKObject, IReportObject
        {
            T child = this.FindFirstChild<T>((Predicate<T>)(c => c.SDKId == stateEvent.UNumber), true);
            if ((object)child != null)
                child.ProcessReport(stateEvent);
            return (object)child != null;
        }

        /// <summary>
        /// Matches by Number instead of SDK id: against ZoneNumber when asZone is set, otherwise
        /// against UNumber. Events with no matching child are dropped.
        /// </summary>
        private void redirectToNumbered<T>(AplEvent stateEvent, bool asZone = false) where T : AplTreeBase, IAplNumbered, IReportObject
        {
            T child = this.FindFirstChild<T>((Predicate<T>)(c => c.Number == (asZone ? stateEvent.ZoneNumber : stateEvent.UNumber)), true);
            if ((object)child == null)
                return;
            child.ProcessReport(stateEvent);
        }

        /// <summary>
        /// Turns a logged IV execution into a system message on the node named by the event's LUN:
        /// the AIO or reader with that SDK id, this controller, or the root. Unknown LUNs are only
        /// logged. When the AIO or reader is not found, the message is dropped after its text was
        /// built.
        /// </summary>
        private void processLogIVEvent(AplEvent ev)
        {
            AplTreeBase aplTreeBase;
            switch ((SDK.LUNs)ev.UType)
            {
                case SDK.LUNs.LUNAlarmPanel:
                    aplTreeBase = (AplTreeBase)this.FindFirstChild<AIO>((Predicate<AIO>)(a => a.SDKId == ev.UNumber), true);
                    break;
                case SDK.LUNs.LUNReader:
                    aplTreeBase = (AplTreeBase)this.FindFirstChild<AIMReader>((Predicate<AIMReader>)(r => r.SDKId == ev.UNumber), true);
                    break;
                case SDK.LUNs.LUNCAA:
                    aplTreeBase = (AplTreeBase)this;
                    break;
                case SDK.LUNs.LUNHost:
                    aplTreeBase = (AplTreeBase)this.GetParent<Root>();
                    break;
                default:
                    Utils.DebugInfo("IV log event", string.Format("Unexpected LUN type: {0}, number: {1}, zone: {2}", (object)(SDK.LUNs)ev.UType, (object)ev.UNumber, (object)ev.ZoneNumber));
                    return;
            }
            string str;
            // Op codes 0..3 have fixed texts; any other code is shown through a format with the
            // raw value.
            switch (ev.OpCode)
            {
                case 0:
                    str = apl2_run.Properties.Resources.OpCodeDescr0;
                    break;
                case 1:
                    str = apl2_run.Properties.Resources.OpCodeDescr1;
                    break;
                case 2:
                    str = apl2_run.Properties.Resources.OpCodeDescr2;
                    break;
                case 3:
                    str = apl2_run.Properties.Resources.OpCodeDescr3;
                    break;
                default:
                    str = string.Format(apl2_run.Properties.Resources.OpCodeDescrUnknownFmt, (object)ev.OpCode);
                    break;
            }
            if (aplTreeBase == null)
                return;
            aplTreeBase.SendSysMessage(string.Format(apl2_run.Properties.Resources.OpCodeCommonDescrFmt, (object)str));
        }

        /// <summary>
        /// Forwards an IV execution to the core as the event of the matching IV child, with date,
        /// time, value and a subject in param0. UType 252 names the area with that number, UType 6
        /// uses the host text, and anything else uses an "unexpected" text with LUN and number. If
        /// no area matches, param0 stays unset.
        /// </summary>
        private void processIVEvent(AplEvent ev)
        {
            IV child = this.FindFirstChild<IV>((Predicate<IV>)(c => c.Number == ev.IVNumber), true);
            if (child == null)
                return;
            EventSubInfo eventInfo = SDK.GetEventInfo(ev.Type, ev.SubType);
            Msg msg = new Msg(child.CoreType, child.CoreId, eventInfo.Event);
            msg.SetParam("date", ev.Date.ToString("dd-MM-yy"));
            msg.SetParam("time", ev.Date.ToString("HH:mm:ss"));
            msg.SetParamInt("value", (int)ev.IVValue);
            if (ev.UType == 252)
            {
                Area child1 = this.FindFirstChild<Area>((Predicate<Area>)(a => a.Number == ev.UNumber), false);
                if (child1 != null)
                    msg.SetParam("param0", string.Format(apl2_run.Properties.Resources.IVSubjectFmt, (object)child1.ItvParams.GetParam("name"), (object)child1.CoreId));
            }
            else if (ev.UType == 6)
                msg.SetParam("param0", apl2_run.Properties.Resources.IVSubjectHost);
            else
                msg.SetParam("param0", string.Format(apl2_run.Properties.Resources.IVSubjectUnexpectedFmt, (object)(SDK.LUNs)ev.UType, (object)ev.UNumber));
            AplTreeBase.SendMessage(msg);
        }

        /// <summary>
        /// Reports a card event as an event of the reader with the event's SDK id. For a card
        /// number other than 0 or 0xFFFFFFFF, it rebuilds facility and code and looks for a user
        /// holding that card. A match puts the user id into param1; otherwise "(facility) code" is
        /// appended to param0.
        /// </summary>
        private void processCardEvent(AplEvent ev)
        {
            AIMReader child = this.FindFirstChild<AIMReader>((Predicate<AIMReader>)(c => c.SDKId == ev.UNumber), true);
            if (child == null)
                return;
            EventSubInfo eventInfo = SDK.GetEventInfo(ev.Type, ev.SubType);
            Msg msg = new Msg(child.CoreType, child.CoreId, eventInfo.Event);
            msg.SetParam("date", ev.Date.ToString("dd-MM-yy"));
            msg.SetParam("time", ev.Date.ToString("HH:mm:ss"));
            string param0 = string.IsNullOrWhiteSpace(eventInfo.Param0) ? string.Empty : eventInfo.Param0 + ". ";
            if (ev.CardNumber != 0U && (int)ev.CardNumber != -1)
            {
                int cardShowType = this.GetParent<Root>().CardShowType;
                string fac = string.Empty;
                string card = string.Empty;
                // CardShowType 0 takes the code from the low 16 bits and the facility from the
                // high 16 bits, so 786777 gives facility 12 and code 345. Type 1 keeps the whole
                // number as the code, with facility "0". Other types leave both empty.
                switch (cardShowType)
                {
                    case 0:
                        card = ((int)ev.CardNumber & (int)ushort.MaxValue).ToString();
                        fac = ((int)ev.CardNumber >> 16 & (int)ushort.MaxValue).ToString();
                        break;
                    case 1:
                        fac = "0";
                        card = ev.CardNumber.ToString();
                        break;
                }
                // Codes and facilities are compared with leading zeros removed, so a stored
                // "00345" matches 345.
                User user = SprParser.Get().IntellectUsers.Values.FirstOrDefault<User>((Func<User, bool>)(u => u.Cards.FirstOrDefault<User.Card>((Func<User.Card, bool>)(c => c.Code.TrimStart('0') == card.TrimStart('0') && c.Facility.TrimStart('0') == fac.TrimStart('0'))) != (User.Card)null));
                if (user != null)
                    msg.SetParam("param1", user.Id);
                else
                    param0 += string.Format("({0}) {1}", fac, card);
                msg.SetParam("card", card);
                msg.SetParam("facility_code", fac);
            }
            if (!string.IsNullOrWhiteSpace(param0))
                msg.SetParam("param0", param0);
            AplTreeBase.SendMessage(msg);
        }

        /// <summary>
        /// The cabinet tamper and power fail inputs become this node's own TAMPER and POWER_FAIL
        /// states. NewStatus 1 counts as off, and every other status as on.
        /// </summary>
        private void checkTamperAndPower(AplEvent ev)
        {
            bool isOn = (int)ev.NewStatus != 1;
            switch ((SDK.AanInputs)ev.ZoneNumber)
            {
                case SDK.AanInputs.CabinetTamper:
                    this.addStateAndSend(isOn, "TAMPER", "TAMPER");
                    break;
                case SDK.AanInputs.PowerFail:
                    this.addStateAndSend(isOn, "POWER_FAIL", "POWER_FAIL");
                    break;
            }
        }

        /// <summary>
        /// Routes a state report by LUN type. Readers go by SDK id; remote controllers go to an AIM
        /// or, if none matches, an AIO. The controller's own inputs go to AANSVInput by zone number
        /// and through the tamper and power check, alarm panels go to AIO, and APB zones and zone
        /// groups go by number. Other LUN types are ignored.
        /// </summary>
        private void processStateReport(AplEvent ev)
        {
            switch ((SDK.LUNs)ev.UType)
            {
                case SDK.LUNs.LUNReader:
                    this.redirectToSDKReportObject<AIMReader>(ev);
                    break;
                case SDK.LUNs.LUNRemoteContr:
                    if (this.redirectToSDKReportObject<AIM>(ev))
                        break;
                    this.redirectToSDKReportObject<AIO>(ev);
                    break;
                case SDK.LUNs.LUNCAA:
                    this.redirectToNumbered<AANSVInput>(ev, true);
                    this.checkTamperAndPower(ev);
                    break;
                case SDK.LUNs.LUNAlarmPanel:
                    this.redirectToSDKReportObject<AIO>(ev);
                    break;
                case SDK.LUNs.LUNAPBZone:
                    this.redirectToNumbered<Area>(ev, false);
                    break;
                case SDK.LUNs.LUNZoneGroup:
                    this.redirectToNumbered<ZoneGroup>(ev, false);
                    break;
            }
        }

        /// <summary>
        /// Shows card download progress on the AIM that owns the reader with the event's SDK id.
        /// Completed, partial and refused downloads include the card count, a start has fixed text,
        /// and other sub-types show nothing.
        /// </summary>
        private void processCardDownload(AplEvent ev)
        {
            AIMReader child = this.FindFirstChild<AIMReader>((Predicate<AIMReader>)(r => r.SDKId == ev.UNumber), true);
            if (child == null)
                return;
            string text = string.Empty;
            switch ((SDK.CardDownlSubType)ev.SubType)
            {
                case SDK.CardDownlSubType.Complete:
                    text = string.Format(apl2_run.Properties.Resources.AANUsersFmt, (object)ev.CardCount);
                    break;
                case SDK.CardDownlSubType.Failed:
                    text = string.Format(apl2_run.Properties.Resources.AANUsersPartialFmt, (object)ev.CardCount);
                    break;
                case SDK.CardDownlSubType.Started:
                    text = apl2_run.Properties.Resources.AANUsersBegun;
                    break;
                case SDK.CardDownlSubType.NAK:
                    text = string.Format(apl2_run.Properties.Resources.AANUsersFailedFmt, (object)ev.CardCount);
                    break;
            }
            if (string.IsNullOrWhiteSpace(text))
                return;
            child.GetParent<AIM>().SendSysMessage(text);
        }

        /// <summary>
        /// A request for an unknown reader is answered directly with command 0, echoing the
        /// transaction id and reader number, so it still gets a reply.
        /// </summary>
        private void onSDKAccessRequest(AplAccReqNotify request)
        {
            AIMReader child = this.FindFirstChild<AIMReader>((Predicate<AIMReader>)(r => r.SDKId == request.ReaderNumber), true);
            if (child != null)
            {
                child.ProcessAccessRequest(request);
            }
            else
            {
                AplAltReaderCtrlReplyCmd msg = new AplAltReaderCtrlReplyCmd();
                msg.TransactionID = request.TransactionID;
                msg.ReaderNumber = request.ReaderNumber;
                msg.Command = (byte)0;
                this._ctrl.executeOne((AplMsg)msg);
            }
        }

        private void onSDKAccessRequestCompleted(AplAccCycleCompl request)
        {
        }

        /// <summary>
        /// Logs every field of the report, then dispatches by event type. Power-up is ignored,
        /// while the listed command and floor types and any unknown type throw. eventProc catches
        /// and logs that exception, so polling continues.
        /// </summary>
        private void onSDKReport(AplEvent ev)
        {
            Utils.DebugInfo("report", string.Format("{0}, {1}, {2}, #{3}, r#{4}, rl#{5}, z#{6}, st{7}, rm{8}, card: {9}, dt: {10}, rdrMode {11}, ivNumber {12}, ivValue {13}, cCount {14}", (object)(SDK.EventTypes)ev.Type, (object)ev.SubType, (object)(SDK.LUNs)ev.UType, (object)ev.UNumber, (object)ev.ReaderNumber, (object)ev.RelayNumber, (object)ev.ZoneNumber, (object)ev.NewStatus, (object)ev.RelayMode, (object)ev.CardNumber, (object)ev.Date, (object)ev.ReaderMode, (object)ev.IVNumber, (object)ev.IVValue, (object)ev.CardCount));
            switch ((SDK.EventTypes)ev.Type)
            {
                case SDK.EventTypes.StChange:
                case SDK.EventTypes.ModeRelayChange:
                case SDK.EventTypes.StateReport:
                    this.processStateReport(ev);
                    break;
                case SDK.EventTypes.AccReqNoCard:
                case SDK.EventTypes.AccReqFCAv:
                case SDK.EventTypes.AccReqCardAv:
                case SDK.EventTypes.HostAcc:
                    this.processCardEvent(ev);
                    break;
                case SDK.EventTypes.CardDownl:
                    this.processCardDownload(ev);
                    break;
                case SDK.EventTypes.PanelStatus:
                    this.redirectToSDKReportObject<AIO>(ev);
                    break;
                case SDK.EventTypes.HostExecIV:
                    this.processIVEvent(ev);
                    break;
                case SDK.EventTypes.LogExecIVAccReqNoCard:
                case SDK.EventTypes.LogExecIVAccReqFCAv:
                case SDK.EventTypes.LogExecIVAccReqCardAv:
                case SDK.EventTypes.LogExecIVStChange:
                    this.processLogIVEvent(ev);
                    break;
                case SDK.EventTypes.ZoneGroupArea:
                    switch ((SDK.LUNs)ev.UType)
                    {
                        case SDK.LUNs.LUNZoneGroup:
                            this.redirectToNumbered<ZoneGroup>(ev, false);
                            break;
                        case SDK.LUNs.LUNAPBZone:
                            this.redirectToNumbered<Area>(ev, false);
                            break;
                    }
                    break;
                case SDK.EventTypes.TimeAdjustment:
                    this.SendSysMessage("Time adjustment");
                    break;
                case SDK.EventTypes.PowerUp:
                    break;
                case SDK.EventTypes.CmdReq:
                case SDK.EventTypes.CmdResult:
                case SDK.EventTypes.FloorUsed:
                case SDK.EventTypes.StatusPanel:
                default:
                    throw new InvalidOperationException("Unexpected event report type: " + ev.Type.ToString());
            }
        }

        /// <summary>
        /// Reacts to a level being added, changed (both objects set) or removed (ObjNew null) while
        /// online. Levels up to ITV_LEVEL_MAX are rewritten as access-level records. For a changed
        /// level above that, users holding it are re-sent when any reader's access point appeared,
        /// disappeared or changed time zone.
        /// </summary>
        private void onLevelDynamic(object sender, DynamicArgs<Level> e)
        {
            bool delObj = e.ObjNew == null;
            Level level = e.ObjNew ?? e.ObjOld;
            if (!this.IsOnline.HasValue || !this.IsOnline.Value || level == null)
                return;
            if (level.Number <= AAN.ITV_LEVEL_MAX)
            {
                if (this.Execute((AplMsg)this.getLevelCommand(level, delObj)))
                    this.GetParent<Root>().SendSysMessage(string.Format(apl2_run.Properties.Resources.CtrlDynLevelFmt, (object)(delObj ? apl2_run.Properties.Resources.CtrlDynRemove : apl2_run.Properties.Resources.CtrlDynChange)));
                else
                    this.GetParent<Root>().SendSysMessage(string.Format("{0} ({1})", (object)apl2_run.Properties.Resources.CtrlDynLevelFail, (object)Utils.GetErrorCodeText(SDK.Answers.ANSPU_CMD_NOT_EXECUTE)));
            }
            // Precision levels that are new or deleted stop here; only changes with both an old
            // and a new object continue.
            if (level.Number <= AAN.ITV_LEVEL_MAX || delObj || e.ObjOld == null)
                return;
            SprParser parser = SprParser.Get();
            IEnumerable<string> readerIds = this.FindAllChildren<AIMReader>((Predicate<AIMReader>)(r => (int)r.SDKId <= (int)Utils.MAX_SDK_ID), true).Select<AIMReader, string>((Func<AIMReader, string>)(r => r.CoreId));
            List<Level.AccessPoint> newPoints = e.ObjNew.AccessPoints.Where<Level.AccessPoint>((Func<Level.AccessPoint, bool>)(ap => ap.Type == "APL2_AIM_READER"
              && (ap.TimeZone == -1 || (int)ap.TimeZone <= AAN.ITV_TZ_MAX && parser.IntellectTimeZones.ContainsKey(ap.TimeZone)))).Where<Level.AccessPoint>((Func<Level.AccessPoint, bool>)(ap => readerIds.Contains<string>(ap.Id))).ToList<Level.AccessPoint>();
            List<Level.AccessPoint> oldPoints = e.ObjOld.AccessPoints.Where<Level.AccessPoint>((Func<Level.AccessPoint, bool>)(ap => ap.Type == "APL2_AIM_READER"
              && (ap.TimeZone == -1 || (int)ap.TimeZone <= AAN.ITV_TZ_MAX && parser.IntellectTimeZones.ContainsKey(ap.TimeZone)))).Where<Level.AccessPoint>((Func<Level.AccessPoint, bool>)(ap => readerIds.Contains<string>(ap.Id))).ToList<Level.AccessPoint>();
            // The first reader with a difference triggers one resend of all affected users and
            // ends the loop. If both points exist, the first two checks fail before the time zones
            // are compared, so neither point is null there. For example, time zone 3 before and 4
            // after triggers a resend.
            foreach (string readerId in readerIds)
            {
                Level.AccessPoint newPoint = newPoints.FirstOrDefault<Level.AccessPoint>((Func<Level.AccessPoint, bool>)(ap => ap.Id == readerId));
                Level.AccessPoint oldPoint = oldPoints.FirstOrDefault<Level.AccessPoint>((Func<Level.AccessPoint, bool>)(ap => ap.Id == readerId));
                if ((newPoint != null || oldPoint != null)
                 && ((newPoint != null && oldPoint == null)
                 || (newPoint == null && oldPoint != null)
                 || newPoint.TimeZone != oldPoint.TimeZone))
                {
                    // Users are chosen by ActiveLevelIds containing this level's number. Their
                    // full card records are re-sent, which recomputes their precision time zone
                    // arrays.
                    List<AplMsg> cmds = parser.IntellectUsers.Values.Where<User>((Func<User, bool>)(u => ((IEnumerable<int>)u.ActiveLevelIds).Contains<int>(level.Number))).SelectMany<User, AplMsg>((Func<User, IEnumerable<AplMsg>>)(u => (IEnumerable<AplMsg>)this.getUserCommands(u, false))).ToList<AplMsg>();
                    if (cmds.Count > 0)
                        this.ExecuteMultipleAndCheck(cmds, string.Format("*" + apl2_run.Properties.Resources.CtrlDynLevelFmt, (object)apl2_run.Properties.Resources.CtrlDynChange));
                    break;
                }
            }
        }

        /// <summary>
        /// Replaces a user's cards while online: the old user's cards are deleted first, then the
        /// new user's cards are added. Each side counts only if that user is not blocked, not
        /// never-level and has cards. If neither side qualifies, nothing is sent.
        /// </summary>
        private void onUserDynamic(object sender, DynamicArgs<User> e)
        {
            if (!this.IsOnline.HasValue || !this.IsOnline.Value)
                return;
            bool? nullable = new bool?();
            List<AplMsg> aplMsgList = new List<AplMsg>();
            if (e.ObjOld != null && !e.ObjOld.IsBlocked && (!e.ObjOld.IsNeverLevel && e.ObjOld.Cards.Any<User.Card>()))
            {
                nullable = new bool?(true);
                aplMsgList.AddRange((IEnumerable<AplMsg>)this.getUserCommands(e.ObjOld, true));
            }
            if (e.ObjNew != null && !e.ObjNew.IsBlocked && (!e.ObjNew.IsNeverLevel && e.ObjNew.Cards.Any<User.Card>()))
            {
                // Overrides the removal flag, so an edit is reported as a change; the flag stays
                // true only for a pure removal.
                nullable = new bool?(false);
                aplMsgList.AddRange((IEnumerable<AplMsg>)this.getUserCommands(e.ObjNew, false));
            }
            if (!nullable.HasValue)
                return;
            // Commands are sent one by one and all of them are sent even after a failure; the
            // first non-zero answer code is the one reported.
            List<AplMsg> results = aplMsgList.Select<AplMsg, AplMsg>((Func<AplMsg, AplMsg>)(c => this._ctrl.executeOne(c))).ToList<AplMsg>();
            if (results.All<AplMsg>((Func<AplMsg, bool>)(c => (int)c.Code == 0)))
                this.GetParent<Root>().SendSysMessage(string.Format(apl2_run.Properties.Resources.CtrlDynUserFmt, (object)(nullable.Value ? apl2_run.Properties.Resources.CtrlDynRemove : apl2_run.Properties.Resources.CtrlDynChange)));
            else
                this.GetParent<Root>().SendSysMessage(string.Format("{0} ({1})", (object)apl2_run.Properties.Resources.CtrlDynUserFail, (object)Utils.GetErrorCodeText((SDK.Answers)(int)results.FirstOrDefault<AplMsg>((Func<AplMsg, bool>)(c => (int)c.Code != 0)).Code)));
        }

        /// <summary>
        /// Sends a changed time zone while online, or an empty one when it was removed; zones
        /// numbered above ITV_TZ_MAX are ignored. The answer reaches the root as a success or
        /// failure system message.
        /// </summary>
        private void onTimeZoneDynamic(object sender, DynamicArgs<Timezone> e)
        {
            bool delObj = e.ObjNew == null;
            Timezone tz = e.ObjNew ?? e.ObjOld;
            if (!this.IsOnline.HasValue || !this.IsOnline.Value || tz == null || (int)tz.Number > AAN.ITV_TZ_MAX)
                return;
            AplMsg answer = this._ctrl.executeOne((AplMsg)this.getTimeZoneCommand(tz, delObj));
            if ((int)answer.Code == 0)
                this.GetParent<Root>().SendSysMessage(string.Format(apl2_run.Properties.Resources.CtrlDynTzFmt, (object)(delObj ? apl2_run.Properties.Resources.CtrlDynRemove : apl2_run.Properties.Resources.CtrlDynChange)));
            else
                this.GetParent<Root>().SendSysMessage(string.Format("{0} ({1})", (object)apl2_run.Properties.Resources.CtrlDynTzFail, (object)Utils.GetErrorCodeText((SDK.Answers)(int)answer.Code)));
        }

        /// <summary>
        /// Draws each DIP switch as an arrow, 0 as down and any other value as up, so [0,1,1,0]
        /// gives ↓↑↑↓. The elements must be boxed shorts for the foreach cast.
        /// </summary>
        private string getDIPSwitchStr(Array sw)
        {
            string str = string.Empty;
            foreach (short num in sw)
                str += num == (short)0 ? "↓" : "↑";
            return str;
        }

        /// <summary>
        /// Sends all commands in one executeMultiple call, then scans the answers. The first
        /// non-zero code produces one CMD_FAILED with param0 and the error text and returns false.
        /// Unlike the single-command ExecuteAndCheck, it leaves IsOnline unchanged.
        /// </summary>
        internal bool ExecuteMultipleAndCheck(List<AplMsg> cmds, string param0)
        {
            Array obj = this._ctrl.executeMultiple(cmds.Cast<object>().ToArray<object>());
            foreach (IAplMsg iAplMsg in obj)
            {
                if ((int)iAplMsg.Code != 0)
                {
                    this.SendMessage("CMD_FAILED", string.Format("{0} ({1})", (object)param0, (object)Utils.GetErrorCodeText((SDKSC.Answers)(int)iAplMsg.Code)));
                    return false;
                }
            }
            this.SendMessage("CMD_SUCCESS", param0);
            return true;
        }

        /// <summary>
        /// Sends the commands one at a time and stops at the first failure, so later commands are
        /// not sent. A single CMD_SUCCESS is reported only when all succeeded.
        /// </summary>
        internal bool ExecuteAndCheck(List<AplMsg> cmds, string param0)
        {
            foreach (IAplMsg iAplMsg in cmds)
            {
                AplMsg msg = this._ctrl.executeOne((AplMsg)iAplMsg);
                SDK.Answers code = (SDK.Answers)msg.Code;
                if ((int)code != 0)
                {
                    this.SendMessage("CMD_FAILED", string.Format("{0} ({1})", (object)param0, (object)Utils.GetErrorCodeText(code)));
                    return false;
                }
            }
            this.SendMessage("CMD_SUCCESS", param0);
            return true;
        }

        /// <summary>
        /// Runs one command and only reports whether the answer code was 0, without any message to
        /// the core.
        /// </summary>
        internal bool Execute(AplMsg cmd)
        {
            return (int)this._ctrl.executeOne(cmd).Code == 0;
        }

        /// <summary>
        /// Runs one command. A successful ID report is shown as revision, memory in KB
        /// (MemoryAmount &gt;&gt; 10, so 65536 gives 64) and the DIP switch images. A clock answer
        /// is shown as a time, or as DateTime.MinValue when its fields do not form a valid date. A
        /// failure sends CMD_FAILED and marks the link offline, so further core commands are
        /// refused until a good event arrives.
        /// </summary>
        internal bool ExecuteAndCheck(AplMsg cmd, string param0)
        {
            AplMsg msg = this._ctrl.executeOne(cmd);
            SDK.Answers code = (SDK.Answers)msg.Code;
            if ((int)code == 0)
            {
                if (msg is AplIDReportRsp)
                {
                    AplIDReportRsp aplIdReportRsp = msg as AplIDReportRsp;
                    this.SendSysMessage(string.Format(apl2_run.Properties.Resources.AANRevisionFmt, (object)aplIdReportRsp.Revision, (object)aplIdReportRsp.RevisionID, (object)(aplIdReportRsp.MemoryAmount >> 10)));
                    string str = string.Format(apl2_run.Properties.Resources.AANSwitchesFmt, new object[4]
                    {
                        (object) this.getDIPSwitchStr(aplIdReportRsp.SW1Image),
                        (object) this.getDIPSwitchStr(aplIdReportRsp.SW2Image),
                        (object) this.getDIPSwitchStr(aplIdReportRsp.SW3Image),
                        (object) this.getDIPSwitchStr(aplIdReportRsp.SW4Image)
                    });
                    this.SendSysMessage(str);
                }
                else if (msg is AplClockRsp)
                {
                    AplClockRsp aplClockRsp = msg as AplClockRsp;
                    DateTime time;
                    try
                    {
                        time = new DateTime((int)aplClockRsp.Year, (int)aplClockRsp.Month, (int)aplClockRsp.DayOfMonth, (int)aplClockRsp.Hour, (int)aplClockRsp.Minute, (int)aplClockRsp.Second);
                    }
                    catch
                    {
                        time = DateTime.MinValue;
                    }
                    this.SendSysMessage(string.Format(apl2_run.Properties.Resources.CtrlTimeFmt, (object)time));
                }
                else
                    this.SendMessage("CMD_SUCCESS", param0);
                return true;
            }
            this.SendMessage("CMD_FAILED", string.Format("{0} ({1})", (object)param0, (object)Utils.GetErrorCodeText(code)));
            this.IsOnline = new bool?(false);
            return false;
        }

        /// <summary>
        /// Puts a person into an area on the controller. Both "area_id" and "person_id" must be
        /// present and non-blank, the area must exist with Number 1..96, and the user must have
        /// cards. Only the first card that yields a number, by the rules of getUserCommands, is
        /// sent.
        /// </summary>
        private void setPersonArea(Msg message)
        {
            if (!message.ContainsParam("area_id") || !message.ContainsParam("person_id"))
                return;
            string areaId = message.GetParam("area_id");
            string personId = message.GetParam("person_id");
            if (string.IsNullOrWhiteSpace(personId) || string.IsNullOrWhiteSpace(areaId))
                return;
            SprParser parser = SprParser.Get();
            Area child = this.FindFirstChild<Area>((Predicate<Area>)(c => c.CoreId == areaId), false);
            User user = parser.IntellectUsers.Values.FirstOrDefault<User>((Func<User, bool>)(u => u.Id == personId));
            if (child == null || (int)child.Number < 1 || ((int)child.Number > 96 || user == null) || user.Cards.Count == 0)
                return;
            int cardShowType = this.GetParent<Root>().CardShowType;
            foreach (User.Card card in (IEnumerable<User.Card>)user.Cards)
            {
                uint facility = 0;
                uint code = 0;
                bool hasCode = !string.IsNullOrEmpty(card.Code) && uint.TryParse(card.Code, out code);
                bool hasFacility = !string.IsNullOrEmpty(card.Facility) && uint.TryParse(card.Facility, out facility);
                // Operator precedence groups this as hasCode && ((cardShowType != 0) |
                // hasFacility), the same rule as in getUserCommands.
                if (hasCode && cardShowType != 0 | hasFacility)
                {
                    uint cardNumber = cardShowType == 1 ? code : (uint)(((int)facility & (int)ushort.MaxValue) << 16 | (int)code & (int)ushort.MaxValue);
                    AplSetCardAreaCmd msg = new AplSetCardAreaCmd();
                    msg.CardNumber = cardNumber;
                    msg.CardArea = child.Number;
                    msg.ResetArea = false;
                    this.ExecuteAndCheck((AplMsg)msg, "Setup person area");
                    break;
                }
            }
        }

        /// <summary>
        /// Handles core actions only while IsOnline is true; otherwise every action gets the
        /// offline-ignored message. Unknown actions are ignored.
        /// </summary>
        protected override void onMessage(Msg message)
        {
            bool? nullable = this.IsOnline;
            if (nullable.HasValue && nullable.Value)
            {
                string action = message.Action;
                switch (action)
                {
                    case "SET_PERSON_AREA":
                        this.setPersonArea(message);
                        break;
                    case "SEND_CFG":
                        this.writeCfg();
                        break;
                    case "SEND_PORTS_CFG":
                        // Sends only the port entries, one at a time, without the rest of
                        // writeCfg.
                        this.ExecuteAndCheck(this.GetValidChilds<AANPort>(6, 3).Select<AANPort, AplMsg>((Func<AANPort, AplMsg>)(p => (AplMsg)p.GetCfgEntry())).ToList<AplMsg>(), apl2_run.Properties.Resources.AANCfgPorts);
                        break;
                    // The flag is cleared here after writeSpr returns, whichever step it stopped
                    // at.
                    case "SEND_SPR":
                        this.writeSpr();
                        this._sprWritingFlag = false;
                        break;
                    // Reset, version, time and APB reset each send a single command;
                    // ExecuteAndCheck itself shows the version and clock answers.
                    case "RESET":
                        this.ExecuteAndCheck((AplMsg)new AplResetContrCmd(), apl2_run.Properties.Resources.CtrlReset);
                        break;
                    case "GET_VERSION":
                        this.ExecuteAndCheck((AplMsg)new AplGetIDReportCmd(), apl2_run.Properties.Resources.CtrlRequestVersion);
                        break;
                    case "GET_TIME":
                        this.ExecuteAndCheck((AplMsg)new AplReadClockCmd(), apl2_run.Properties.Resources.CtrlGetTimeRequest);
                        break;
                    case "RESET_APB":
                        this.ExecuteAndCheck((AplMsg)this.getAPBMiscControl(true), apl2_run.Properties.Resources.CtrlResetAPB);
                        break;
                    case "SET_TIME":
                        // Sends local time with a two-digit year (year - 2000) and a weekday
                        // counted from Monday: Monday gives 0, Saturday 5 and Sunday 6.
                        System.DateTime now = System.DateTime.Now;
                        AplSetClockCmd aplSetClockCmd = new AplSetClockCmd();
                        aplSetClockCmd.Year = (byte)((uint)(byte)(now.Year - 2000) & byte.MaxValue);
                        aplSetClockCmd.Month = (byte)((uint)(byte)now.Month & byte.MaxValue);
                        aplSetClockCmd.DayOfMonth = (byte)((uint)(byte)now.Day & byte.MaxValue);
                        aplSetClockCmd.DayOfWeek = (byte)((uint)(byte)((int)now.DayOfWeek == 0 ? 6 : (int)now.DayOfWeek - 1) & byte.MaxValue);
                        aplSetClockCmd.Hour = (byte)((uint)(byte)now.Hour & byte.MaxValue);
                        aplSetClockCmd.Minute = (byte)((uint)(byte)now.Minute & byte.MaxValue);
                        aplSetClockCmd.Second = (byte)((uint)(byte)now.Second & byte.MaxValue);
                        this.ExecuteAndCheck(aplSetClockCmd, apl2_run.Properties.Resources.CtrlSetTimeRequest);
                        break;
                    case "FORCE_SYSTEM_REPORT":
                        // Has the same effect as MakeForcedStateReport.
                        this._statesReceived = false;
                        break;
                    // Removes POWER_FAIL and TAMPER from the current states. Only if at least one
                    // was present are the states re-sent, the handled message shown and a full
                    // system report requested.
                    case "HANDLE_ALARMS":
                        if (this._currentStates.RemoveAll((Predicate<string>)
                            (s => s == "POWER_FAIL" || s == "TAMPER")) <= 0)
                            break;
                        this.sendStates();
                        this.SendSysMessage(apl2_run.Properties.Resources.CtrlAlarmsHandled);
                        this.MakeForcedStateReport();
                        break;
                }
            }
            else
                this.SendSysMessage(apl2_run.Properties.Resources.CtrlOfflineIgnored);
        }

        /// <summary>
        /// Builds a new card database command from the node's parameters; each switch is on only
        /// when its parameter is exactly "1". Activation and expiry dates with times and PIN search
        /// are fixed on and precision access is fixed off, and getSelfCfg copies these into the
        /// spec table.
        /// </summary>
        private void fillCardDbCmd()
        {
            AplCardDBCfgCmd aplCardDbCfgCmd1 = new AplCardDBCfgCmd();
            aplCardDbCfgCmd1.CardLenType = (byte)1;
            aplCardDbCfgCmd1.StoreActivationDate = true;
            aplCardDbCfgCmd1.UseActTime = true;
            aplCardDbCfgCmd1.MaxNumCards = (uint)this.ItvParams.GetParamAsInt32("max_cards");
            aplCardDbCfgCmd1.PINType = (byte)this.ItvParams.GetParamAsInt32("pin_type");
            aplCardDbCfgCmd1.StoreAPBLocation = this.ItvParams.GetParam("apb_use") == "1";
            aplCardDbCfgCmd1.Use6AccLevels = this.ItvParams.GetParam("al_use_6") == "1";
            aplCardDbCfgCmd1.Use32AccLevels = this.ItvParams.GetParam("al_use_32") == "1";
            aplCardDbCfgCmd1.UseVisitorEscort = this.ItvParams.GetParam("use_escort") == "1";
            aplCardDbCfgCmd1.UseTimedAPB = this.ItvParams.GetParam("timed_apb_use") == "1";
            aplCardDbCfgCmd1.StoreExpireDate = true;
            aplCardDbCfgCmd1.UseDeactTime = true;
            aplCardDbCfgCmd1.SearchByPin = true;
            aplCardDbCfgCmd1.UsePrecAcc = false;
            this._cardDbCmd = aplCardDbCfgCmd1;
        }

        /// <summary>
        /// Creates and registers a new controller and starts its poll thread. A non-zero
        /// registration result only produces the core-limited message, and setup continues. The
        /// reader and alarm panel SDK id lists are taken from all AIMReader and AIO descendants at
        /// this moment.
        /// </summary>
        private void initAndRegister(bool needStop)
        {
            if (needStop)
                this.stopPoll(true);
            this._ctrl = new AplAANContr();
            this._ctrl.Type = (sbyte)this.ItvParams.GetParamAsInt32("hardware_type");
            if (this.GetParent<DriverAan>().Driver.registerContr((AplContr)this._ctrl) != 0)
            {
                this.SendSysMessage(apl2_run.Properties.Resources.CoreLimited);
            }

            this._ctrl.setReaderList(this.FindAllChildren<AIMReader>((Predicate<AIMReader>) (r => true), true).Select<AIMReader, byte>((Func<AIMReader, byte>) (r => r.SDKId)).Cast<object>().ToArray<object>());
            this._ctrl.setAlarmPanelList(this.FindAllChildren<AIO>((Predicate<AIO>) (r => true), true).Select<AIO, byte>((Func<AIO, byte>) (r => r.SDKId)).Cast<object>().ToArray<object>());
            this._eventThreadAlive = true;
            this._eventThread = new Thread(new ThreadStart(this.eventThread));
            this._eventThread.Start();
        }

        /// <summary>
        /// Runs one poll step. After a (re)start or a forced report it requests a full system
        /// report once. After that it requests an area report when checkAreas is set, and
        /// incremental events otherwise. A null or empty result does nothing.
        /// </summary>
        private void eventProc(bool checkAreas)
        {
            Array array;
            if (!this._statesReceived)
            {
                array = this._ctrl.makeSystemReport();
                this._statesReceived = true;
            }
            else if (checkAreas)
            {
                array = this._ctrl.makeAreaReport();
            }
            else
            {
                array = this._ctrl.makeEventReport();
            }

            if (array == null || array.Length <= 0)
                return;

            foreach (AplMsg item in array)
            {
                // A non-zero code marks the link as lost. The poll error, LINK_LOST and IsOnline =
                // false are sent only on the transition; while already offline, further errors are
                // skipped. An unknown (null) state also counts as a transition.
                if (item.Code != (byte)0)
                {
                    bool? isOnline1 = this.IsOnline;
                    bool flag = false;
                    if (isOnline1.GetValueOrDefault() == flag && isOnline1.HasValue)
                        continue;
                    this.SendSysMessage(string.Format(apl2_run.Properties.Resources.PollErrorFmt, (object)Utils.GetErrorCodeText((SDKSC.Answers)(int)item.Code)));
                    this.SendMessage("LINK_LOST", "");
                    this.IsOnline = new bool?(false);
                }
                else
                {
                    // Access requests and cycle completions leave the link state untouched; only
                    // an event report can bring the link back online.
                    switch (item)
                    {
                        case AplAccReqNotify _:
                            this.onSDKAccessRequest(item as AplAccReqNotify);
                            continue;
                        case AplEvent _:
                            try
                            {
                                this.onSDKReport(item as AplEvent);
                            }
                            catch (Exception ex)
                            {
                                Utils.DebugInfo("report critical", ex.ToString());
                            }
                            // The first good event after an unknown or offline state sets
                            // IsOnline, sends LINK_OK and catches up on a pending time zone
                            // switch-over.
                            bool? isOnline2 = this.IsOnline;
                            bool flag = true;
                            if (isOnline2.GetValueOrDefault() == flag && isOnline2.HasValue)
                                continue;
                            this.IsOnline = new bool?(true);
                            this.SendMessage("LINK_OK", "");
                            this.updateAllSchedulesIfNecessary();
                            continue;
                        case AplAccCycleCompl _:
                            this.onSDKAccessRequestCompleted(item as AplAccCycleCompl);
                            continue;
                        default:
                            continue;
                    }
                }
            }
        }

        /// <summary>
        /// Poll loop on its own thread: it runs eventProc every 200 ms. When more than 10 s have
        /// passed since the last check, states were received and at least one Area child exists,
        /// that pass requests an area report instead. Any exception ends the loop with a critical
        /// message and no restart.
        /// </summary>
        private void eventThread()
        {
            // Forces a full system report on the first pass of each new thread.
            this._statesReceived = false;
            DateTime dateTime = DateTime.Now;
            while (this._eventThreadAlive)
            {
                try
                {
                    bool flag = false;
                    if ((DateTime.Now - dateTime).TotalSeconds > 10.0)
                    {
                        dateTime = DateTime.Now;
                        if (this._statesReceived && null != this.FindFirstChild<Area>((Predicate<Area>)(c => true), false))
                            flag = true;
                    }
                    this.eventProc(flag);
                }
                catch
                {
                    this.SendSysMessage(apl2_run.Properties.Resources.PollCritical);
                    this._eventThreadAlive = false;
                    break;
                }
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Stops polling and releases the controller, or does nothing when no controller is
        /// registered. The loop is told to end, given one second to finish, and aborted after that.
        /// The link state becomes unknown and the SPR and state flags are cleared; with sleep set,
        /// it waits one more second before returning.
        /// </summary>
        private void stopPoll(bool sleep)
        {
            if (this._ctrl == null)
                return;
            this._eventThreadAlive = false;
            if (!this._eventThread.Join(1000))
                this._eventThread.Abort();
            this._eventThread = (Thread)null;
            this._sprWritingFlag = false;
            this._statesReceived = false;
            this.IsOnline = new bool?();
            this.GetParent<DriverAan>().Driver.unregisterContr((AplContr)this._ctrl);
            this._ctrl.tryRelease();
            this._ctrl = (AplAANContr)null;
            if (!sleep)
                return;
            Thread.Sleep(1000);
        }
    }
}
