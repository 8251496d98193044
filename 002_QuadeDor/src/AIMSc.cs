/*
 * Builds the configuration and directory data written to the controller and turns controller
 * events into messages. writeCfg sends card formats and reader, input and relay settings. writeSpr
 * sends card database settings, holidays, time zones and levels one by one, then all users' cards
 * as one batch. The dynamic handlers push a single time zone, level or user change while online.
 * onSDKReport, called by the polling thread, sends state reports and changes to readers and turns
 * card events into messages. Core time zone and level numbers are stored on the controller shifted
 * by 2.
 */
namespace QuadeDor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using AplSDKCntrs;
    using SharpUtils;
    using TreeBase = SharpUtils.TreeBase;

    partial class AIMSc
    {
        /// <summary>
        /// Parsed from the parameters in the constructor and again in onSetParams.
        /// </summary>
        internal Dictionary<string, int> RegionsRelation { get; private set; }

        /// <summary>
        /// Null until the first poll result and again after stopPoll; set by eventProc and by the
        /// single-command ExecuteAndCheck.
        /// </summary>
        internal bool? IsOnline { get; private set; }

        /// <summary>
        /// Makes the next poll cycle request a full system report instead of new events; writeCfg
        /// calls it after writing configuration.
        /// </summary>
        internal void MakeForcedStateReport()
        {
            _statesReceived = false;
        }

        /// <summary>
        /// Returns the fixed 26-bit format 0 and 32-bit format 1, then the six entries for formats
        /// 2–7 from getFormat, then a list command that assigns formats 0–7 to each valid reader.
        /// The format definitions come before the list that refers to them.
        /// </summary>
        List<AplSCMsg> getCardFormatsCmds()
        {
            AplSCCardFormatCfgCmd f1 = new AplSCCardFormatCfgCmd();
            f1.CardNumberOffset = 0;
            f1.FormatNumber = 0;
            f1.FormatType = 1;
            f1.W_BitsForEven = 0;
            f1.W_BitsForOdd = 0;
            f1.FCValue = 0;
            f1.W_IndexFCBegin = 0;
            f1.W_NumBitsInFC = 0;
            f1.W_BitsOnCard = 26;

            AplSCCardFormatCfgCmd f2 = new AplSCCardFormatCfgCmd();
            f2.CardNumberOffset = 0;
            f2.FormatNumber = 1;
            f2.FormatType = 1;
            f2.W_BitsForEven = 0;
            f2.W_BitsForOdd = 0;
            f2.FCValue = 0;
            f2.W_IndexFCBegin = 0;
            f2.W_NumBitsInFC = 0;
            f2.W_BitsOnCard = 32;

            // When parity is part of the card number, the whole bit string is used. Otherwise the
            // first and last bits are dropped: bits 1–24 of 26, or bits 1–30 of 32.
            if (GetParent<QuadeDor.Root>().ParityInCard)
            {
                f1.W_IndexCardNumberBegin = 0;
                f1.W_NumBitsInCardNumber = 26;

                f2.W_IndexCardNumberBegin = 0;
                f2.W_NumBitsInCardNumber = 32;
            }
            else
            {
                f1.W_IndexCardNumberBegin = 1;
                f1.W_NumBitsInCardNumber = 24;

                f2.W_IndexCardNumberBegin = 1;
                f2.W_NumBitsInCardNumber = 30;
            }

            AplSCCardFormatListCfgCmd f3 = new AplSCCardFormatListCfgCmd();
            f3.ReaderFormatListArray = Enumerable.ToArray<object>(
                Enumerable.Select(GetValidChilds<AIMScReader>(3),
                    r =>
                    {
                        var el = new AplSCCardFormatListCfgCmdEntry();
                        el.FormatsArray = new object[] { (byte)0, (byte)1, (byte)2, 
                            (byte)3, (byte)4, (byte)5, (byte)6, (byte)7 };
                        el.ReaderNumber = r.Number;
                        return el;
                    }));

            List<AplSCMsg> apllist = new List<AplSCMsg>()
            {
                f1,
                f2
            };

            List<AplSCCardFormatCfgCmd> formats;
            getFormat(out formats);

            formats.ForEach(x => apllist.Add(x));
            apllist.Add(f3);

            return apllist;
        }

        /// <summary>
        /// Each step runs even after an earlier one fails; total is the AND of all their results.
        /// Reader and input settings are sent only when there are valid readers, and relays are
        /// collected from those readers.
        /// </summary>
        void writeCfg()
        {
            var requested = GetValidChilds<AIMScReader>(4);

            bool total = ExecuteAndCheck(getCardFormatsCmds(),
                QuadeDor.apl2_run.Properties.Resources.AIMCfgCardFormats);

            if (requested.Count() > 0)
            {
                var inputsCfgCmds = new List<AplSCMsg>();

                // Select is lazy. GetCfgCmdsAndFillInputsCfgs adds to inputsCfgCmds only when
                // ToArray below enumerates it, which happens before the inputs are sent.
                var readerEntries = Enumerable.Select(requested, (AIMScReader r) => r.GetCfgCmdsAndFillInputsCfgs(inputsCfgCmds));

                AplSCReaderParamCfgCmd cmd = new AplSCReaderParamCfgCmd();
                cmd.ReaderCfgArray = Enumerable.ToArray<object>(
                    readerEntries);

                total &= this.ExecuteAndCheck(cmd,
                    QuadeDor.apl2_run.Properties.Resources.AIMCfgReaders);

                // If no reader added input commands, the empty list still sends CMD_SUCCESS and
                // returns true.
                total &= ExecuteAndCheck(inputsCfgCmds, QuadeDor.apl2_run.Properties.Resources.AIMCfgInputs);
            }

            List<TreeBase> relays = new List<TreeBase>();
            Enumerable.ToList(requested).ForEach(r => relays.AddRange(r.GetValidChilds<AIMScRelay>(1)));

            if (relays.Count > 0)
            {
                AplSCOutputPulseTimeCfgCmd cmd = new AplSCOutputPulseTimeCfgCmd();

                cmd.OutputPulseCfgArray = Enumerable.ToArray<object>(
                    Enumerable.Select(relays,
                        r => ((AIMScRelay)r).GetCfgEntry()));

                total &= ExecuteAndCheck(cmd,
                    QuadeDor.apl2_run.Properties.Resources.AIMCfgRelays);
            }

            SendSysMessage(total ?
                QuadeDor.apl2_run.Properties.Resources.AIMCfgSuccess :
                QuadeDor.apl2_run.Properties.Resources.AIMCfgFailed);

            // Forces a full state report so that states reflect the new configuration.
            MakeForcedStateReport();
        }

        /// <summary>
        /// Builds blank formats numbered from startpoint up to count − 1, with all other fields
        /// left at their defaults. For example, (6, 8) yields formats 6 and 7, and startpoint ≥
        /// count yields an empty list.
        /// </summary>
        static List<AplSCCardFormatCfgCmd> writeNullAplSCFormat(byte startpoint, byte count)
        {
            List<AplSCCardFormatCfgCmd> list = new List<AplSCCardFormatCfgCmd>();

            for (byte i = startpoint; i < count; i++)
            {
                AplSCCardFormatCfgCmd nullFormat = new AplSCCardFormatCfgCmd();
                nullFormat.FormatNumber = i;
                list.Add(nullFormat);
            }

            return list;
        }

        /// <summary>
        /// Fills a new command from the custom format with type 1 and offset 0. The same object is
        /// both returned and set as the out parameter.
        /// </summary>
        static AplSCCardFormatCfgCmd getValidFormat(QuadeDor.Cards.CustomFormats.Format format, byte j, out AplSCCardFormatCfgCmd aplFormat)
        {
            aplFormat = null;
            aplFormat = new AplSCCardFormatCfgCmd();
            aplFormat.FormatNumber = j;
            aplFormat.FormatType = 1;
            aplFormat.CardNumberOffset = 0;
            aplFormat.W_BitsOnCard = format.W_BitsOnCard;
            aplFormat.W_BitsForEven = format.W_BitsForEven;
            aplFormat.W_BitsForOdd = format.W_BitsForOdd;
            aplFormat.W_NumBitsInFC = format.W_NumBitsInFC;
            aplFormat.W_IndexFCBegin = format.W_IndexFCBegin;
            aplFormat.W_NumBitsInCardNumber = format.W_NumBitsInCardNumber;
            aplFormat.W_IndexCardNumberBegin = format.W_IndexCardNumberBegin;
            return aplFormat;
        }

        /// <summary>
        /// Gets from datebase card formats 
        /// and when convert them to AplSCCardFormatCfgCmd adding to list 
        /// empty format entries for completing the list to 8
        /// </summary>
        static void getFormat(out List<AplSCCardFormatCfgCmd> configList)
        {
            // Only the first four custom formats are checked. Valid ones get consecutive numbers
            // starting at 2, and blanks fill up to number 7, so the list always holds six entries.
            // Example: five formats where the second is invalid gives valid formats 2, 3 and 4,
            // then blanks 5, 6 and 7. With no card, the list is blanks 2–7.
            configList = null;
            var aimcard = QuadeDor.Cards.CustomFormats.CustomCard.GetFormatsCard();

            if (aimcard == null)
            {
                configList = new List<AplSCCardFormatCfgCmd>(writeNullAplSCFormat(2, 8));
                return;
            }

            configList = new List<AplSCCardFormatCfgCmd>();
            int formatLen = aimcard.Formats.Length < 4 ? aimcard.Formats.Length : 4;
            byte formatIndex = 2;
            for (byte i = 0; i < formatLen; i++)
            {
                if (QuadeDor.Cards.CustomFormats.CustomCard.CheckOnInvalidFormat(aimcard.Formats[i]))
                    continue;

                AplSCCardFormatCfgCmd aplformat;

                getValidFormat(aimcard.Formats[i], formatIndex, out aplformat);
                configList.Add(aplformat);
                formatIndex++;
            }

            System.Diagnostics.Trace.WriteLine("apl2. Added valid format " + configList.Count);
            // completing to 8
            configList.AddRange(writeNullAplSCFormat((byte)(configList.Count + 2), 8));
        }

        /// <summary>
        /// Converts SharpUtils.Timezone to AplSCTimeZoneCfgCmd for firmware
        /// </summary>
        /// <param name="removing">if true, the time zone is sent without intervals</param>
        AplSCTimeZoneCfgCmd getTimeZoneCommand(SharpUtils.Timezone tz, bool removing)
        {
            AplSCTimeZoneCfgCmd tzCmd = new AplSCTimeZoneCfgCmd();

            // Core zone 1 becomes controller zone 3; getLevelCommand uses controller zones 1 and 2
            // for core values −2 and −1.
            tzCmd.TZNumber = (byte)(tz.Number + 2);

            if (removing)
            {
                // Removal overwrites the zone with no intervals.
                tzCmd.IntervalsArray = new List<Object>().ToArray();
                return tzCmd;
            }
            List<Object> intervalList = new List<Object>();

            // At most seven intervals are sent; any more are ignored.
            for (byte i = 0; i < 7 && i < tz.Intervals.Count; i++)
            {
                var inter = tz.Intervals[i];

                AplSCTZInterval aplInterval = new AplSCTZInterval();
                aplInterval.IntervalNumber = i;
                aplInterval.StartHour = (byte)inter.BeginTime.Hour;
                aplInterval.StartMinute = (byte)inter.BeginTime.Minute;
                aplInterval.EndHour = (byte)inter.EndTime.Hour;
                aplInterval.EndMinute = (byte)inter.EndTime.Minute;
                // Bit 8 (256) of Day sets Holiday1. The low byte becomes eight booleans, bit 0
                // first. For example, Day = 0x103 sets Holiday1, Days[0] and Days[1].
                aplInterval.Holiday1 = (inter.Day & 256) != 0;
                aplInterval.Days = Enumerable.ToArray(Enumerable.Cast<Object>(new System.Collections.BitArray(new byte[] { (byte)(inter.Day & 255) })));

                intervalList.Add(aplInterval);
            }

            tzCmd.IntervalsArray = intervalList.ToArray();

            return tzCmd;
        }

        AplSCAccessLevelCfgCmd getLevelCommand(SharpUtils.Level level, bool removing)
        {
            // One zone per reader, indexed by reader number, all starting at 1. Readers without a
            // matching access point keep 1, the same value as −2. Removal sends the level with all
            // four set to 1.
            byte[] tzs = Enumerable.ToArray(Enumerable.Repeat<byte>(1, 4));
            AplSCAccessLevelCfgCmd alCmd = new AplSCAccessLevelCfgCmd();
            alCmd.ALNumber = (byte)(level.Number + 2);

            if (!removing)
            {
                var readers = GetValidChilds<AIMScReader>(3);

                // Only reader access points whose zone is −1 or a known core zone are used; others
                // leave their reader at 1.
                foreach (var ap in Enumerable.Where(level.AccessPoints,
                    ap => ap.Type == "APL2_AIM_SC_READER" && (ap.TimeZone == -1 || SharpUtils.SprParser.Get().IntellectTimeZones.ContainsKey(ap.TimeZone))))
                {
                    AIMScReader foundReader = Enumerable.FirstOrDefault(readers,
                        (r) => { return r.CoreId == ap.Id; });

                    if (foundReader == null)
                        continue;

                    // −2 maps to 1, −1 maps to 2, and core zone n maps to n + 2; for example, zone
                    // 5 becomes 7.
                    switch (ap.TimeZone)
                    {
                        case -2:
                            tzs[foundReader.Number] = 1;
                            break;
                        case -1:
                            tzs[foundReader.Number] = 2;
                            break;
                        default:
                            tzs[foundReader.Number] = (byte)(ap.TimeZone + 2);
                            break;
                    }
                }
            }
            alCmd.TZArray = Enumerable.ToArray(Enumerable.Cast<Object>(tzs));
            return alCmd;
        }

        /// <summary>
        /// Converts SharpUtils.User to AplSCMsg commands for writing or deleting its cards:
        /// cardnumber = code, or (facility << 16) | code
        /// pin = user pin code
        /// issue code = 2, update card apb
        /// uselongtimes = true
        /// </summary>
        /// <param name="removing">if true creates delete card commands for removing the user</param>
        List<AplSCMsg> getUserCommands(SharpUtils.User user, bool removing)
        {
            int cardshowtype = GetParent<QuadeDor.Root>().CardShowType;
            var commands = new List<AplSCMsg>();

            foreach (var card in user.Cards)
            {
                uint fc = 0;
                uint cc = 0;
                // Cards whose code is missing or not a valid uint are skipped. In show type 0,
                // cards without a numeric facility are skipped too.
                bool hasCode = !string.IsNullOrEmpty(card.Code) && uint.TryParse(card.Code, out cc);
                bool hasFC = !string.IsNullOrEmpty(card.Facility) && uint.TryParse(card.Facility, out fc);

                if (!hasCode)
                    continue;
                if (cardshowtype == 0 && !hasFC)
                    continue;
                // Show type 1 uses the code as is. Otherwise the low 16 bits of the facility go
                // into the high half: facility 12 and code 345 give 12·65536 + 345 = 786777. With
                // any other show type and no facility, fc stays 0.
                uint cardnumber = cardshowtype == 1 ? cc : ((fc & UInt16.MaxValue) << 16) | (cc & UInt16.MaxValue);
                if (removing)
                {
                    AplSCDeleteCardCmd cmd = new AplSCDeleteCardCmd();
                    cmd.CardNumber = cardnumber;
                    commands.Add(cmd);
                }
                else
                {
                    AplSCAddModifyCardCmd cmd = new AplSCAddModifyCardCmd();
                    // Every add command refers to the same cached card database command.
                    cmd.RecordCfg = this._cardDbCmd;
                    cmd.CardNumber = cardnumber;
                    cmd.APBExempt = !user.IsApb;
                    cmd.UseLongTimes = true;
                    cmd.UpdateCardAPB = true;
                    cmd.AplIssueCode = 2;
                    cmd.PIN = user.PinCode;

                    List<byte> tz6, tz32;
                    // Which extra level sets are filled depends on the card database flags built
                    // in fillCardDbCmd.
                    cmd.AL = Utils.GetExtraLevels(user, _cardDbCmd.Use6AccLevels, _cardDbCmd.Use32AccLevels, out tz6, out tz32);
                    cmd.Add6AL = Enumerable.ToArray(Enumerable.Cast<Object>(tz6));
                    cmd.Add32AL = Enumerable.ToArray(Enumerable.Cast<Object>(tz32));

                    commands.Add(cmd);
                }
            }

            return commands;
        }

        /// <summary>
        /// Each core holiday becomes a non-annual entry of type 1 only.
        /// </summary>
        AplSCSetHolidaysCfgCmd getHolidaysCommand()
        {
            AplSCSetHolidaysCfgCmd cmd = new AplSCSetHolidaysCfgCmd();
            cmd.HolidaysArray = Enumerable.ToArray(Enumerable.Cast<Object>(
                Enumerable.Select(SprParser.Get().IntellectHolidays, ih =>
                {
                    var el = new AplSCHolidayEntry();
                    el.Date = ih;
                    el.Type1 = true;
                    el.Type2 = false;
                    el.Annual = false;

                    return el;
                })));
            return cmd;
        }

        /// <summary>
        /// The flag rejects a second write while one is running and is cleared on both exit paths.
        /// Phase one sends settings, zones and levels one command at a time, and users are sent
        /// only if every answer is OK. Phase two sends all users' card commands in a single
        /// executeMultiple batch.
        /// </summary>
        void writeSpr()
        {
            if (this._sprWritingFlag)
            {
                this.SendSysMessage(QuadeDor.apl2_run.Properties.Resources.CtrlSprInPregress);
                return;
            }

            _sprWritingFlag = true;
            var parser = SharpUtils.SprParser.Get();

            List<AplSCMsg> totalCmds = new List<AplSCMsg>()
            {
                _cardDbCmd,
                getHolidaysCommand()
            };

            // Only non-null zones numbered 1–125 are sent.
            totalCmds.AddRange(Enumerable.Select(Enumerable.ToList(parser.IntellectTimeZones.Values).FindAll(t =>
                t != null && t.Number >= 1 && t.Number <= 125), l => getTimeZoneCommand(l, false)));

            // The two fixed levels are sent before the core levels.
            totalCmds.Add(ScSprUtils.LevelAlwaysCmd);
            totalCmds.Add(ScSprUtils.LevelDeniedCmd);

            // Core levels above DRAREREX_LEVEL_MAX are not sent.
            totalCmds.AddRange(Enumerable.Select(Enumerable.ToList(parser.IntellectLevels.Values).FindAll(l =>
                l.Number >= 1 && l.Number <= DRAREREX_LEVEL_MAX), l => getLevelCommand(l, false)));

            // ToList runs every command even after one fails; success is checked only afterwards.
            var responses = Enumerable.ToList(Enumerable.Select(totalCmds, c => _ctrl.executeOne(c)));
            bool success = Enumerable.All(responses, (a) => { return a.Code == (uint)SDKSC.Answers.OK; });

            if (success == false)
            {
                this.SendSysMessage(QuadeDor.apl2_run.Properties.Resources.AIMSCSprError);

                _sprWritingFlag = false;
                return;
            }

            totalCmds.Clear();

            // Only users for which Utils.IsNeedWrite holds for this controller are written.
            foreach (var user in Enumerable.Where(Enumerable.ToList(parser.IntellectUsers.Values), x => Utils.IsNeedWrite(x, this)))
            {
                totalCmds.AddRange(getUserCommands(user, false));
            }

            this.SendSysMessage(QuadeDor.apl2_run.Properties.Resources.AIMSCSprBegun + totalCmds.Count);

            responses = Enumerable.ToList(Enumerable.Cast<AplSCMsg>(_ctrl.executeMultiple(Enumerable.ToArray(totalCmds))));

            success = Enumerable.All(responses, (a) => { return a.Code == (uint)SDKSC.Answers.OK; });

            this.SendSysMessage(success ?
                QuadeDor.apl2_run.Properties.Resources.AIMSCSprSuccess :
                QuadeDor.apl2_run.Properties.Resources.AIMSCSprFailed);

            _sprWritingFlag = false;
        }

        /// <summary>
        /// A null new object means removal, and the old level is then sent with every reader zone
        /// set to 1. Changes are ignored while the controller is not online.
        /// </summary>
        void onLevelDynamic(object sender, SharpUtils.DynamicArgs<SharpUtils.Level> e)
        {
            bool removing = (e.ObjNew == null);
            var level = e.ObjNew != null ? e.ObjNew : e.ObjOld;

            if (!IsOnline.HasValue || !IsOnline.Value || level == null)
                return;

            var resp = _ctrl.executeOne(getLevelCommand(level, removing));

            if (resp.Code == (uint)SDKSC.Answers.OK)
                base.GetParent<QuadeDor.Root>().SendSysMessage(
                    string.Format(QuadeDor.apl2_run.Properties.Resources.CtrlDynLevelFmt,
                        removing ?
                        QuadeDor.apl2_run.Properties.Resources.CtrlDynRemove :
                        QuadeDor.apl2_run.Properties.Resources.CtrlDynChange));
            else
                base.GetParent<QuadeDor.Root>().SendSysMessage(
                    string.Format("{0} ({1})",
                        QuadeDor.apl2_run.Properties.Resources.CtrlDynLevelFail,
                        Utils.GetErrorCodeText((SDKSC.Answers)resp.Code)));
        }

        /// <summary>
        /// When a previous user exists, all of its cards are deleted first, then the new user's
        /// cards are added if it needs writing. Nothing is sent while offline, for a new user that
        /// does not need writing, or when neither version needs writing. A user leaving this
        /// controller's scope sets erasing but not writing, so only deletes are sent.
        /// </summary>
        void onUserDynamic(object sender, SharpUtils.DynamicArgs<SharpUtils.User> e)
        {
            bool writing = (e.ObjNew != null && Utils.IsNeedWrite(e.ObjNew, this));
            bool erasing = (e.ObjOld != null && Utils.IsNeedWrite(e.ObjOld, this));

            if (!IsOnline.HasValue || !IsOnline.Value || (e.ObjOld == null && !writing) || (!writing && !erasing))
                return;

            List<AplSCMsg> cmds = e.ObjOld != null ? new List<AplSCMsg>(getUserCommands(e.ObjOld, true)) : new List<AplSCMsg>();
            if (writing)
                cmds.AddRange(getUserCommands(e.ObjNew, false));

            var result = Enumerable.ToList(Enumerable.Select(cmds, c => _ctrl.executeOne(c)));

            // A user with no usable cards produces no commands, which counts as success. On
            // failure, the code of the first non-OK answer is reported.
            if (Enumerable.All(result, (a) => { return a.Code == (uint)SDKSC.Answers.OK; }))
                base.GetParent<QuadeDor.Root>().SendSysMessage(
                    string.Format(QuadeDor.apl2_run.Properties.Resources.CtrlDynUserFmt,
                        writing ?
                        QuadeDor.apl2_run.Properties.Resources.CtrlDynChange :
                        QuadeDor.apl2_run.Properties.Resources.CtrlDynRemove));
            else
                base.GetParent<QuadeDor.Root>().SendSysMessage(
                    string.Format("{0} ({1})",
                        QuadeDor.apl2_run.Properties.Resources.CtrlDynUserFail,
                        Utils.GetErrorCodeText((SDKSC.Answers)Enumerable.FirstOrDefault(result,
                            (a) => { return a.Code != (uint)SDKSC.Answers.OK; }).Code)));
        }

        /// <summary>
        /// Removal sends the old zone number with an empty interval list, which getTimeZoneCommand
        /// builds when removing is true.
        /// </summary>
        void onTimeZoneDynamic(object sender, SharpUtils.DynamicArgs<SharpUtils.Timezone> e)
        {
            bool removing = (e.ObjNew == null);
            var timezone = e.ObjNew != null ? e.ObjNew : e.ObjOld;

            if (!IsOnline.HasValue || !IsOnline.Value || timezone == null)
                return;

            var resp = _ctrl.executeOne(getTimeZoneCommand(timezone, removing));

            if (resp.Code == (uint)SDKSC.Answers.OK)
                base.GetParent<QuadeDor.Root>().SendSysMessage(
                    string.Format(QuadeDor.apl2_run.Properties.Resources.CtrlDynTzFmt,
                        removing ?
                        QuadeDor.apl2_run.Properties.Resources.CtrlDynRemove :
                        QuadeDor.apl2_run.Properties.Resources.CtrlDynChange));
            else
                base.GetParent<QuadeDor.Root>().SendSysMessage(
                    string.Format("{0} ({1})",
                        QuadeDor.apl2_run.Properties.Resources.CtrlDynTzFail,
                        Utils.GetErrorCodeText((SDKSC.Answers)resp.Code)));
        }

        void redirectToReader(AplSCEvent stateEvent)
        {
            // Reader 0 with zone 0 is treated as the controller's own tamper input. An alarm adds
            // the TAMPER state, which HANDLE_ALARMS later clears. Other statuses are only traced.
            if (stateEvent.ReaderNumber == 0 && stateEvent.ZoneNumber == 0)
            {
                switch ((SDKSC.InputStates)stateEvent.NewStatus)
                {
                    case SDKSC.InputStates.SecureAllOk:
                        base.SendMessage("TAMPER_ON", "");
                        break;
                    case SDKSC.InputStates.AlarmInputAct:
                        addStateAndSend("TAMPER");
                        base.SendMessage("TAMPER", "");
                        break;
                    default:
                        System.Diagnostics.Trace.WriteLine(
                            string.Format("APL2: AIMSC Reader {0}: Default events:from Input: {1}, status: {2} \r\n",
                            this.Number + 1, (SDKSC.RdrInputs)stateEvent.ZoneNumber, (SDKSC.InputStates)stateEvent.NewStatus));
                        break;
                }
                return;
            }

            // Other events go to the child reader with the matching number; events for unknown
            // readers are dropped.
            var reader = base.FindFirstChild<AIMScReader>(c => c.Number == stateEvent.ReaderNumber);

            if (reader != null)
                reader.ProcessCommonState(stateEvent);
        }

        void processCardEvent(AplSCEvent ev)
        {
            Utils.DebugInfo("event", String.Format("{0}({1}). reader: {2} card: {3}",
                (SDKSC.EventTypes)ev.Type, ev.SubType, ev.ReaderNumber, ev.CardNumber));

            var reader = base.FindFirstChild<AIMScReader>(c => c.Number == ev.ReaderNumber);

            if (reader == null)
                return;

            // The event name and the optional param0 text come from the type and subtype pair.
            var subInfo = SDKSC.GetEventInfo(ev.Type, ev.SubType);

            var msg = new ITV.Misc.Msg(reader.CoreType, reader.CoreId, subInfo.Event);

            if (!string.IsNullOrWhiteSpace(subInfo.Param0))
                msg.SetParam("param0", subInfo.Param0 + ". ");

            // A card number of 0 or all ones means the event carries no card.
            if (ev.CardNumber != 0 && ev.CardNumber != UInt32.MaxValue)
            {
                var cardshowtype = base.GetParent<QuadeDor.Root>().CardShowType;
                string fc = String.Empty;
                string cc = String.Empty;
                // Show type 0 splits the number. The code is the low 16 bits, and the facility
                // comes from the event unless it is all ones, in which case the high 16 bits are
                // used. For example, 786777 gives facility 12 and code 345.
                if (cardshowtype == 0)
                {
                    cc = (ev.CardNumber & UInt16.MaxValue).ToString();
                    fc = ((ev.FacilityCode == UInt32.MaxValue ?
                        (ev.CardNumber >> 16) & UInt16.MaxValue :
                        ev.FacilityCode & UInt16.MaxValue)).ToString();
                }
                else if (cardshowtype == 1)
                    cc = ev.CardNumber.ToString();

                // Matches a stored card by code and facility with leading zeros ignored. In show
                // type 1, fc stays empty, so only cards whose facility is empty or all zeros can
                // match.
                SharpUtils.User user = SharpUtils.SprParser.Get().IntellectUsers.Values.FirstOrDefault(u =>
                    u.Cards.FirstOrDefault(c => c.Code.TrimStart(new char[] { '0' }) == cc.TrimStart(new char[] { '0' }) &&
                        c.Facility.TrimStart(new char[] { '0' }) == fc.TrimStart(new char[] { '0' })) != null);

                // For an unknown card, param0 is replaced with "(facility) code", overwriting any
                // text from the event info.
                if (user != null)
                    msg.SetParam("param1", user.Id);
                else
                    msg.SetParam("param0", String.Format("({0}) {1}", fc, cc));

                msg.SetParam("card", cc);
                msg.SetParam("facility_code", fc);
                msg.SetParam("date", ev.Date.ToString("dd-MM-yy"));
                msg.SetParam("time", ev.Date.ToString("HH:mm:ss"));
            }

            SharpUtils.TreeBase.SendMessage(msg);
        }

        void processRelayChange(AplSCEvent ev)
        {
        }

        void onSDKId(AplSCIDReportRsp rsp)
        {
        }

        /// <summary>
        /// System events are ignored. Unknown types throw, which ends the polling thread in
        /// eventThread.
        /// </summary>
        void onSDKReport(AplSCEvent ev)
        {
            if (ev.Type == (ushort)SDKSC.EventTypes.SystemEvent)
                return;

            switch ((SDKSC.EventTypes)ev.Type)
            {
                case SDKSC.EventTypes.StateReport:
                    {
                        processStateReport(ev);
                        break;
                    }
                case SDKSC.EventTypes.StChange:
                    {
                        redirectToReader(ev);
                        break;
                    }
                case SDKSC.EventTypes.AccReqNoCard:
                case SDKSC.EventTypes.AccReqFCAv:
                case SDKSC.EventTypes.AccReqCardAv:
                    {
                        processCardEvent(ev);
                        break;
                    }
                case SDKSC.EventTypes.ModeRelayChange:
                    {
                        processRelayChange(ev);
                        break;
                    }
                default:
                    {
                        throw new InvalidOperationException(
                            "Unexpected event report type: " + ev.Type);
                    }
            }
        }

        /// <summary>
        /// State changes for readers and outputs go to redirectToReader, and unknown subtypes throw
        /// just as in onSDKReport.
        /// </summary>
        void processStateReport(AplSCEvent ev)
        {
            switch ((SDKSC.StateRepSubTypes)ev.SubType)
            {
                case SDKSC.StateRepSubTypes.ContrOnline:
                    base.SendMessage("LINK_OK", "");
                    break;
                case SDKSC.StateRepSubTypes.ContrOffline:
                    base.SendMessage("LINK_LOST", "");
                    break;
                case SDKSC.StateRepSubTypes.ContrPowerup:
                    base.SendMessage("POWER_UP", "");
                    break;
                case SDKSC.StateRepSubTypes.SysRepInfo:
                case SDKSC.StateRepSubTypes.SysReaderModeInfo:
                case SDKSC.StateRepSubTypes.SysOutputRepInfo:
                    {
                        redirectToReader(ev);
                        break;
                    }
                default:
                    {
                        throw new InvalidOperationException(
                            "Unexpected state report subtype: " + ev.SubType);
                    }
            }
        }
    }
}
