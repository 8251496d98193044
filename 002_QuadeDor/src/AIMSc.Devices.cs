/*
 * These classes are device-tree nodes that turn controller events into state strings and messages,
 * and turn operator actions into device commands. AIMScReader.ProcessCommonState receives SC
 * events, updates its own state list and forwards each event by number to an AIMScInput or
 * AIMScRelay child, which keeps its own state list. Every node publishes its _currentStates
 * through sendStates when that list changes. Mode commands run only while the parent controller
 * reports online; each runs ExecuteAndCheck and then MakeForcedStateReport. Configuration is
 * assembled bottom-up: readers fill a parameter entry and collect input mask commands, and AIM
 * lists its controller command first and its readers' commands after it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using AplSDKCntrs;

using ITV.Misc;
using SharpUtils;

namespace QuadeDor
{
    /// <summary>
    /// Holds two access-level command objects built once in the static constructor and exposed
    /// through read-only properties.
    /// </summary>
    internal static class ScSprUtils
    {
        private static AplSCAccessLevelCfgCmd _levelDeniedCmd;
        private static AplSCAccessLevelCfgCmd _levelAlwaysCmd;

        internal static AplSCAccessLevelCfgCmd LevelDeniedCmd { get { return _levelDeniedCmd; } }

        internal static AplSCAccessLevelCfgCmd LevelAlwaysCmd { get { return _levelAlwaysCmd; } }

        /// <summary>
        /// Level number 1 gets the time-zone byte 1 in all four slots, and level number 2 gets the
        /// byte 2 in all four slots.
        /// </summary>
        static ScSprUtils()
        {
            _levelDeniedCmd = new AplSCAccessLevelCfgCmd();
            _levelDeniedCmd.ALNumber = 1;
            // TZArray takes an object array, so the four repeated bytes are boxed one by one
            // through Cast<object>() before ToArray().
            _levelDeniedCmd.TZArray = Enumerable.Repeat((byte)1, 4).Cast<object>().ToArray();

            _levelAlwaysCmd = new AplSCAccessLevelCfgCmd();
            _levelAlwaysCmd.ALNumber = 2;
            _levelAlwaysCmd.TZArray = Enumerable.Repeat((byte)2, 4).Cast<object>().ToArray();
        }
    }
    
    /// <summary>
    /// An input of an SC reader, numbered by the SDKSC.RdrInputs values. It adds its masking
    /// settings to the reader's configuration and turns forwarded events into messages and a single
    /// STATE entry.
    /// </summary>
    class AIMScInput : AplTreeBase, IReaderScChild, IAplNumbered
    {
        internal AIMScInput(ITV.Misc.Msg msg) : base(msg) { }

        public int GetMaxCount() { return 5; }

        /// <summary>
        /// Writes this input's masking into two objects shared by all inputs of the reader: the
        /// mask flag goes into rdrEntry and the time-zone mask goes into maskCmd. Each case writes
        /// only the fields for its own input number, so the sibling inputs can fill the same
        /// objects one after another.
        /// </summary>
        internal void fillCfgCmds(AplSCReaderParamCfgCmdEntry rdrEntry, AplSCReaderTZAlarmMaskCtrlCmd maskCmd)
        {
            bool isMasked = ItvParams.GetParam("masked") == "1";
            bool useMaskTz = !String.IsNullOrEmpty(ItvParams.GetParam("mask_tz"));

            // When mask_tz is empty the mask zone is 1; otherwise it is the parameter plus 2. For
            // example, mask_tz "0" gives 2 and "3" gives 5. Both isMasked and useMaskTz are read
            // even for inputs that use neither.
            byte tzMask = (byte)(useMaskTz ? ItvParams.GetParamAsInt32("mask_tz") + 2 : 1);

            // Tamper and DoorContact set only the flag in rdrEntry and have no time-zone fields.
            // Any other number changes nothing.
            switch ((SDKSC.RdrInputs)Number)
            {
                case SDKSC.RdrInputs.Tamper:
                    rdrEntry.TamperMask = isMasked;
                    break;
                case SDKSC.RdrInputs.ForcedOpen:
                    rdrEntry.ForcedOpenMask = isMasked;
                    maskCmd.UseForcedOpenMaskTZ = useMaskTz;
                    maskCmd.ForcedOpenMaskTZ = tzMask;
                    break;
                case SDKSC.RdrInputs.HeldOpen:
                    rdrEntry.HeldOpenMask = isMasked;
                    maskCmd.UseHeldOpenMaskTZ = useMaskTz;
                    maskCmd.HeldOpenMaskTZ = tzMask;
                    break;
                case SDKSC.RdrInputs.Aux:
                    rdrEntry.AuxMask = isMasked;
                    maskCmd.UseAuxMaskTZ = useMaskTz;
                    maskCmd.AuxMaskTZ = tzMask;
                    break;
                case SDKSC.RdrInputs.DoorContact:
                    rdrEntry.DoorMask = isMasked;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the Aux zone produces ACTIVATED or DEACTIVATED messages. Every other zone and
        /// status is only written to the trace output. The branch depends on the event's
        /// ZoneNumber, not on this input's Number.
        /// </summary>
        private void eventSend(AplSCEvent ev)
        {
            switch ((SDKSC.InputStates)ev.NewStatus)
            {
                case SDKSC.InputStates.SecureAllOk:
                    if ((SDKSC.RdrInputs)ev.ZoneNumber == SDKSC.RdrInputs.Aux)
                    {
                        SendMessage("DEACTIVATED");
                    }
                    else
                    {
                        Trace.WriteLine(String.Format("APL2: AIMSC Input {0}: event: {1}\r\n:", (SDKSC.RdrInputs)Number, (SDKSC.RdrInputs)ev.ZoneNumber));
                    }
                    break;
                case SDKSC.InputStates.AlarmInputAct:
                    if ((SDKSC.RdrInputs)ev.ZoneNumber == SDKSC.RdrInputs.Aux)
                    {
                        SendMessage("ACTIVATED");
                    }
                    else
                    {
                        Trace.WriteLine(String.Format("APL2: AIMSC Input {0}: event: {1}\r\n", (SDKSC.RdrInputs)Number, (SDKSC.RdrInputs)ev.ZoneNumber));
                    }
                    break;
                default:
                    Trace.WriteLine(String.Format("APL2: AIMSC Input(INTELLECT) {0}: Default events:from Input: {1}(EVMERIA), status: {2} \r\n", (SDKSC.RdrInputs)Number, (SDKSC.RdrInputs)ev.ZoneNumber, (SDKSC.InputStates)ev.NewStatus));
                    break;
            }
        }

        #region IReaderScChild Members

        /// <summary>
        /// Called by the parent reader. It can send ALARM, then sends the Aux messages, then
        /// updates the state list, in that order.
        /// </summary>
        public void ProcessState(AplSCEvent ev)
        {
            // ALARM requires a StateChanged event with AlarmInputAct status whose SubType is not
            // DoorContact, so an opened door contact never raises ALARM here.
            if (ev.Type == (byte)SDKSC.EvTypes.StateChanged && ev.NewStatus == (byte)SDKSC.InputStates.AlarmInputAct 
                && ev.SubType != (byte)SDKSC.RdrInputs.DoorContact)
            {
                SendMessage("ALARM");
            }

            eventSend(ev);

            // The status is shown as two hex digits. For example, NewStatus 10 gives "STATE0A".
            // The list is replaced with only that entry, and sendStates runs only when the entry
            // is not already present, so repeated events with the same status publish nothing.
            String iState = String.Format("STATE{0:X2}", ev.NewStatus);
            if (_currentStates.Count == 0 || !_currentStates.Contains(iState))
            {
                _currentStates = new List<string> { iState };
                sendStates();
            }
        }

        #endregion
    }

    /// <summary>
    /// Считыватель прибора "АИМ"
    /// Одно устройство МАУС
    /// </summary>
    class AIMScReader : AplTreeBase, IAplNumbered
    {
        #region IAplNumbered Members

        public int GetMaxCount() { return 4; }

        #endregion

        internal AIMScReader(ITV.Misc.Msg msg) : base(msg) { }

        /// <summary>
        /// Finds the first child that matches the predicate and hands it the event. If no child
        /// matches, the event is dropped. A match must implement IReaderScChild, because the cast
        /// result is used without a null check.
        /// </summary>
        private void redirectEventToChild(AplSCEvent ev, Predicate<TreeBase> p)
        {
            TreeBase t = FindFirstChild<TreeBase>(p);

            if (t != null)
            {
                (t as IReaderScChild).ProcessState(ev);
            }
        }

        /// <summary>
        /// First passes the event to the input whose Number equals the ZoneNumber. It then turns
        /// the status and zone into reader messages and alarm states.
        /// </summary>
        private void preProcessChangeState(AplSCEvent ev)
        {
            //индикация аларма в event
            var input = FindFirstChild<AIMScInput>(x => x.Number == ev.ZoneNumber);
            if (input != null)
            {
                input.ProcessState(ev);
            }

            // A SecureAllOk status only sends a clearing message and removes no state.
            // AlarmInputAct on ForcedOpen or HeldOpen adds CRACKED or HELDED, which stays until
            // HANDLE_ALARMS. DoorContact only sends OPEN_DOOR or CLOSED_DOOR.
            switch ((SDKSC.InputStates)ev.NewStatus)
            {
                case SDKSC.InputStates.SecureAllOk:
                    switch ((SDKSC.RdrInputs)ev.ZoneNumber)
                    {
                        case SDKSC.RdrInputs.ForcedOpen:
                            SendMessage("FORCED_OFF");
                            break;
                        case SDKSC.RdrInputs.HeldOpen:
                            SendMessage("DOOR_NOT_HELD");
                            break;
                        case SDKSC.RdrInputs.DoorContact:
                            SendMessage("CLOSED_DOOR");
                            break;
                        default:
                            // The trace prints Number + 1, while every comparison in these classes
                            // uses Number itself.
                            Trace.WriteLine(String.Format("APL2: AIMSC Reader {0}: Default inputs:from Input: {1}\r\n", Number + 1, (SDKSC.RdrInputs)ev.ZoneNumber));
                            break;
                    }
                    break;
                case SDKSC.InputStates.AlarmInputAct:
                    switch ((SDKSC.RdrInputs)ev.ZoneNumber)
                    {
                        case SDKSC.RdrInputs.ForcedOpen:
                            addStateAndSend("CRACKED");
                            SendMessage("FORCED");
                            break;
                        case SDKSC.RdrInputs.HeldOpen:
                            addStateAndSend("HELDED");
                            SendMessage("HELDED");
                            break;
                        case SDKSC.RdrInputs.DoorContact:
                            SendMessage("OPEN_DOOR");
                            break;
                        default:
                            Trace.WriteLine(String.Format("APL2: AIMSC Reader {0}: Default inputs:from Input: {1}\r\n", Number + 1, (SDKSC.RdrInputs)ev.ZoneNumber));
                            break;
                    }
                    break;
                default:
                    Trace.WriteLine(String.Format("APL2: AIMSC Reader {0}: Default events:from Input: {1}, status: {2} \r\n", Number + 1, (SDKSC.RdrInputs)ev.ZoneNumber, (SDKSC.InputStates)ev.NewStatus));
                    break;
            }
        }

        /// <summary>
        /// For system reports, only the AlarmInputAct status adds states: TAMPER, CRACKED or
        /// HELDED, by zone. No status removes them here.
        /// </summary>
        private void preProcessSysState(AplSCEvent ev)
        {
            if (ev.NewStatus == (byte)SDKSC.RdrSysState.AlarmInputAct)
            {
                switch ((SDKSC.RdrInputs)ev.ZoneNumber)
                {
                    case SDKSC.RdrInputs.Tamper:
                        addStateAndSend("TAMPER");
                        break;
                    case SDKSC.RdrInputs.ForcedOpen:
                        addStateAndSend("CRACKED");
                        break;
                    case SDKSC.RdrInputs.HeldOpen:
                        addStateAndSend("HELDED");
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Entry point for every SC event aimed at this reader. ReaderStateRep events go to the
        /// inputs. All other types are dispatched by SubType to mode handling, the relays, or
        /// system alarm handling.
        /// </summary>
        internal void ProcessCommonState(AplSCEvent ev)
        {
            switch ((SDKSC.StateRepTypes)ev.Type)
            {
                case SDKSC.StateRepTypes.ReaderStateRep:

                    preProcessChangeState(ev);

                    // The input is chosen by SubType instead of ZoneNumber, and a DoorContact
                    // subtype is looked up under the StateRepInputType.DoorSense number.
                    byte inputNnumber = ev.SubType == (byte)SDKSC.RdrInputs.DoorContact ?
                        (byte)SDKSC.StateRepInputType.DoorSense : (byte)ev.SubType;

                    redirectEventToChild(ev, c => (c is AIMScInput) && (c as AplTreeBase).Number  == inputNnumber);

                    break;

                default:

                    // ReaderMode becomes "MODEnn" in two hex digits. The list holds at most one
                    // MODE entry: the old entry is removed before the new one is added, and alarm
                    // entries are kept.
                    String modeState = String.Format("MODE{0:X2}", ev.ReaderMode);
                    switch ((SDKSC.StateRepSubTypes)ev.SubType)
                    {
                        case SDKSC.StateRepSubTypes.SysReaderModeInfo:

                            if (!_currentStates.Contains(modeState))
                            {
                                _currentStates.RemoveAll(s => s.StartsWith("MODE"));
                                _currentStates.Add(modeState);
                                sendStates();
                            }
                            break;

                        case SDKSC.StateRepSubTypes.SysOutputRepInfo:

                            // Relays are matched on the event's RelayNumber, and inputs on its
                            // ZoneNumber.
                            redirectEventToChild(ev, c => (c is AIMScRelay) && (c as AplTreeBase).Number == ev.RelayNumber);
                            break;

                        case SDKSC.StateRepSubTypes.SysRepInfo:

                            preProcessSysState(ev);
                            redirectEventToChild(ev, c => (c is AIMScInput) && (c as AplTreeBase).Number == ev.ZoneNumber);
                            break;

                        default:
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds a one-entry mode command for this reader.
        /// </summary>
        private void setMode(Int32 newMode)
        {
            AIMSc controller = GetParent<AIMSc>();

            // IsOnline is nullable, so both false and the still-unknown null count as offline. In
            // either case the command is refused with a system message.
            if (controller.IsOnline != true)
            {
                SendSysMessage(apl2_run.Properties.Resources.CtrlOfflineIgnored);
                return;
            }
            
            AIMSc aimsc = controller as AIMSc;
            AplSCReaderModeCtrlCmd modeCtrlCmd = new AplSCReaderModeCtrlCmd();
            modeCtrlCmd.ReaderModesArray = new object[]
                { 
                    new AplSCReaderModeCtrlCmdEntry
                    {
                        ReaderNumber = (SByte)Number,
                        ReaderMode = (Byte)newMode
                    } 
                };
            aimsc.ExecuteAndCheck((IAplSCMsg)modeCtrlCmd, apl2_run.Properties.Resources.ReaderModeChange);

            // The state report is requested only after ExecuteAndCheck returns.
            aimsc.MakeForcedStateReport();
        }

        /// <summary>
        /// Each named action maps to a fixed SDKSC.ControlModes value. SET_MODE passes its "mode"
        /// parameter through unchecked, and unknown actions are ignored.
        /// </summary>
        protected override void onMessage(Msg message)
        {
            String action = message.Action;
            switch (action)
            {
                case "HANDLE_ALARMS":
                    // Clears every non-MODE entry, which removes the alarm states and keeps the
                    // current mode. States are published and the confirmation is sent only if
                    // something was removed.
                    if (_currentStates.RemoveAll(s => !s.StartsWith("MODE")) > 0)
                    {
                        sendStates();
                        SendSysMessage(apl2_run.Properties.Resources.CtrlAlarmsHandled);
                    }
                    break;
                case "SET_MODE":
                    setMode(message.GetParamAsInt32("mode"));
                    break;
                case "LOCK":
                    setMode((Int32)SDKSC.ControlModes.AccessDenied);
                    break;
                case "CARD_ONLY":
                    setMode((Int32)SDKSC.ControlModes.CardOnly);
                    break;
                case "CARD_OR_PIN":
                    setMode((Int32)SDKSC.ControlModes.CardOrPIN);
                    break;
                case "CARD_AND_PIN":
                    setMode((Int32)SDKSC.ControlModes.CardAndPIN);
                    break;
                case "UNLOCK":
                    setMode((Int32)SDKSC.ControlModes.AccessAllowed);
                    break;
                case "FACILITY":
                    setMode((Int32)SDKSC.ControlModes.FacilityCtrlOnly);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// An input that does not exist counts as masked, the same as one whose "masked" parameter
        /// is "1".
        /// </summary>
        private Boolean isInputMasked(SDKSC.RdrInputs inputType)
        {
            AIMScInput input = FindFirstChild<AIMScInput>(c => c.Number == (Byte)inputType, false);
            return input == null || input.ItvParams.GetParam("masked") == "1";
        }

        /// <summary>
        /// Returns this reader's parameter entry, and appends this reader's time-zone mask command
        /// to the caller's inputsCfg list as a side effect.
        /// </summary>
        internal AplSCReaderParamCfgCmdEntry GetCfgCmdsAndFillInputsCfgs(List<AplSCMsg> inputsCfg)
        {
            AplSCReaderParamCfgCmdEntry entry = new AplSCReaderParamCfgCmdEntry();

            entry.ReaderNumber = Number;
            // Parameters are scaled by 200 before the UInt16 cast. For example, sc_st 3 gives a
            // StrikeTime of 600. Products above 65535 wrap in an unchecked cast.
            entry.StrikeTime = (UInt16)(ItvParams.GetParamAsInt32("sc_st") * 200);
            entry.HeldOpenTime = (UInt16)(ItvParams.GetParamAsInt32("sc_hot") * 200);
            entry.OfflineMode = getParamByte("sc_om");
            entry.UseReaderMode = getParamBool("sc_urm");
            entry.ReaderMode = getParamByte("sc_rm");
            entry.Activate = getParamBool("sc_a");
            entry.UseLocalAccess = getParamBool("sc_ula");
            entry.PreAlarmWarning = getParamBool("sc_paw");
            entry.TwoCardControl = getParamBool("sc_tcc");
            entry.AllowOutputPulseReset = getParamBool("sc_aopr");
            entry.DisableFullStrike = getParamBool("sc_dfs");
            entry.EnableEPBMask = getParamBool("sc_eepbm");
            entry.HostRelayLink = getParamByte("sc_hrl");
            entry.EnableDoorBoltMon = getParamBool("sc_edbm");
            entry.DontWaitUseDoor = getParamBool("sc_dwud");
            entry.EnableSoftAPB = getParamBool("sc_esapb");
            entry.UseFastTurnstile = getParamBool("sc_uft");

            // Region names map to area numbers through the controller's dictionary. A region name
            // that is not in the dictionary leaves the area unset and its Use flag false.
            Dictionary<String, Int32> regionsRelation = GetParent<AIMSc>().RegionsRelation;
            String regionOutParam = ItvParams.GetParam("region_out");
            if (regionsRelation.ContainsKey(regionOutParam))
            {
                entry.AreaLeaving = (Byte)regionsRelation[regionOutParam];
                entry.UseAreaLeaving = true;
            }

            String regionInParam = ItvParams.GetParam("region_in");
            if (regionsRelation.ContainsKey(regionInParam))
            {
                entry.AreaEntering = (Byte)regionsRelation[regionInParam];
                entry.UseAreaEntering = true;
            }
            entry.UseGrantAudioNotify = getParamBool("sc_ugan");

            entry.TwoDoorLock = getParamBool("sc_tdl");

            entry.DisableAuxReader = getParamBool("sc_dar");

            // Pairing applies to reader numbers 0–1 and 2–3 as compared here, matching the
            // 0-based numbering used elsewhere.
            Boolean lock12 = GetParent<AIMSc>().ItvParams.GetParam("pair_12") == "1", lock34 = GetParent<AIMSc>().ItvParams.GetParam("pair_34") == "1";
            Int32 readerNumber = Number;

            // With pair_12 set, readers 0 and 1 are paired. With pair_34 set, readers 2 and 3 are
            // paired.
            if ((lock12 && (readerNumber == 0 || readerNumber == 1)) || (lock34 && (readerNumber == 2 || readerNumber == 3)))
                entry.UsePairedReader = true;

            // These masks are reset before the inputs fill them. The reset must come first, or it
            // would overwrite the values the inputs write.
            entry.HeldOpenMask =  entry.ForcedOpenMask = entry.DoorMask = entry.TamperMask = false;


            AplSCReaderTZAlarmMaskCtrlCmd inputsCfgCmd = new AplSCReaderTZAlarmMaskCtrlCmd();
            
            // Every valid input child, within the SDKSC.InputType.ReaderCount limit, writes into
            // the same entry and mask command.
            GetValidChilds<AIMScInput>((int)SDKSC.InputType.ReaderCount).ToList().ForEach(i => i.fillCfgCmds(entry, inputsCfgCmd));
            inputsCfg.Add((AplSCMsg)(object)inputsCfgCmd);

            // The long times use the same ×200 scaling. For example, sc_lhot 10 gives 2000.
            entry.LongStrikeTime = (UInt16)(ItvParams.GetParamAsInt32("sc_lst") * 200);
            entry.LongHeldOpenTime = (UInt16)(ItvParams.GetParamAsInt32("sc_lhot") * 200);

            return entry;
        }
    }
    /// <summary>
    /// Реле прибора "АИМ" МАУС
    /// </summary>
    class AIMScRelay : AplTreeBase, IReaderScChild, IAplNumbered
    {
        #region IAplNumbered Members

        public int GetMaxCount() { return 2; }

        #endregion

        internal AIMScRelay(ITV.Misc.Msg msg) : base(msg) { }

        #region IReaderScChild Members

        /// <summary>
        /// Keeps exactly one entry, the relay mode as "MODEnn". It is replaced and published only
        /// when the first entry differs from the new one.
        /// </summary>
        public void ProcessState(AplSCEvent ev)
        {
            String modeState = String.Format("MODE{0:X2}", ev.RelayMode);
            if (_currentStates.Count == 0 || _currentStates.First() != modeState)
            {
                _currentStates = new List<string> { modeState };
                sendStates();
            }
        }

        #endregion

        /// <summary>
        /// For Number 1 with pulse_time 50, the entry sets ChangeOutput2Pulse with Output2PulseTime
        /// 50, and output 1 gets zeros with no change flag.
        /// </summary>
        internal AplSCOutputPulseTimeCfgCmdEntry GetCfgEntry()
        {
            // Here relay Number 0 selects output 1, as setMode also takes Number 0 as the first
            // output.
            bool relayOne = Number == 0;
            // Both parameters are cast to byte, so values above 255 keep only their low byte.
            byte pulseTime = (byte)ItvParams.GetParamAsInt32("pulse_time");
            byte pulseResolution = (byte)ItvParams.GetParamAsInt32("resolution");

            return new AplSCOutputPulseTimeCfgCmdEntry
            {
                ReaderNumber = GetParent<AIMScReader>().Number,
                ChangeOutput1Pulse = relayOne,
                ChangeOutput2Pulse = !relayOne,
                Output1PulseTime = (UInt16)(relayOne ? pulseTime : 0),
                Output2PulseTime = (UInt16)(relayOne ? 0 : pulseTime),
                Output1PulseResolution = relayOne ? pulseResolution : (Byte)0,
                Output2PulseResolution = !relayOne ? pulseResolution : (Byte)0
            };
        }

        /// <summary>
        /// Follows the same online check and execute-then-report order as the reader's setMode, but
        /// the command goes through the reader output control. The mode is placed in this relay's
        /// own output slot.
        /// </summary>
        private void setMode(Int32 newMode)
        {
            AIMSc controller = GetParent<AIMSc>();
            
            if (controller.IsOnline != true)
            {
                SendSysMessage(apl2_run.Properties.Resources.CtrlOfflineIgnored);
                return;
            }

            // Number 0 drives output 1, and any other number drives output 2. The unused slot gets
            // mode 0 and its change flag stays false.
            Boolean relayFirst = Number == 0;

            AIMScReader readerParent = GetParent<AIMScReader>();
            AplSCReaderOutputCtrlCmd relayCmd = new AplSCReaderOutputCtrlCmd();
            relayCmd.OutputCtrlArray = new object[]
            {
                new AplSCReaderOutputCtrlCmdEntry
                {
                    ReaderNumber = readerParent.Number,
                    ChangeOutput1Mode = relayFirst,
                    ChangeOutput2Mode = !relayFirst,
                    Output1Mode = (Byte)(relayFirst ? newMode : 0),
                    Output2Mode = (Byte)(relayFirst ? 0 : newMode)
                }
            };
            controller.ExecuteAndCheck((IAplSCMsg)relayCmd, apl2_run.Properties.Resources.RelayModeChange);

            controller.MakeForcedStateReport();
        }

        /// <summary>
        /// TURN_ON, TURN_OFF and IMPULSE map to fixed SDKSC.RelayModes values. Other actions are
        /// ignored.
        /// </summary>
        protected override void onMessage(Msg message)
        {
            String action = message.Action;
            switch (action)
            {
                case "SET_MODE":
                    setMode(message.GetParamAsInt32("mode"));
                    break;
                case "TURN_ON":
                    setMode((Int32)SDKSC.RelayModes.ForceActive);
                    break;
                case "TURN_OFF":
                    setMode((Int32)SDKSC.RelayModes.ForceInactive);
                    break;
                case "IMPULSE":
                    setMode((Int32)SDKSC.RelayModes.PulseActive);
                    break;
            }
        }
    }

    /// <summary>
    /// Контроллер замка "АИМ" АН-УЗ
    /// </summary>

    class AIM : AplTreeBase, IAplNumbered, IReportObject, ISDKObject
    {
        /// <summary>
        /// null until the first DataComm report arrives, then true or false depending on whether
        /// that report was an alarm.
        /// </summary>
        internal Boolean? IsOnline { get; private set; }
        
        #region IAplNumbered
        public int GetMaxCount() { return 32; }
        #endregion

        internal AIM(ITV.Misc.Msg msg) : base(msg) { IsOnline = null; }

        /// <summary>
        /// Adds TAMPER at most once, so a repeated reader tamper sends neither the message nor new
        /// states.
        /// </summary>
        internal void OnReaderTamper()
        {
            if (!_currentStates.Contains("TAMPER"))
            {
                SendMessage("TAMPER");
                _currentStates.Add("TAMPER");
                sendStates();
            }
        }

        private void redirectToSVInput(byte zoneNumber, AplEvent ev)
        {
            AIMSVInput input = FindFirstChild<AIMSVInput>(c => c.Number == zoneNumber);
            if (input != null)
            {
                input.ProcessReport(ev);
            }
        }

        /// <summary>
        /// The report is first forwarded to the AIMSVInput with the same zone number. It is then
        /// handled here by zone.
        /// </summary>
        public void ProcessReport(AplEvent ev)
        {
            redirectToSVInput(ev.ZoneNumber, ev);

            // Any status other than SecureOk counts as an alarm.
            Boolean alarm = ev.NewStatus != (Byte)SDK.LoopStates.SecureOk;

            switch ((SDK.CtrlInputs)ev.ZoneNumber)
            {
                //Включение по линии связи
                case SDK.CtrlInputs.DataComm:
                    // Acts on the first report, while IsOnline is null, or on a change. For
                    // example, IsOnline true followed by an alarm sends OFFLINE and sets false. A
                    // second alarm then does nothing.
                    if (IsOnline == null || IsOnline == alarm)
                    {
                        modifyBiStateAndSend(alarm, "OFFLINE", "NORM", "LINK_LOST", "LINK_OK");
                        IsOnline = !alarm;
                    }
                    break;

                case SDK.CtrlInputs.CabinetTamper:

                    // A nonzero status adds TAMPER. A zero status does not remove it; only
                    // HANDLE_ALARMS does.
                    if (ev.NewStatus != 0)
                    {
                        addStateAndSend("TAMPER");
                    }
                    break;

                case SDK.CtrlInputs.PowerFail:
                    break;

                // Any zone other than these three throws. The exception message is the
                // unknown-zone resource followed by the zone number.
                default:
                    throw new InvalidOperationException(apl2_run.Properties.Resources.AIMUnknownZoneType + ev.ZoneNumber);
            }
        }

        protected override void onMessage(Msg message)
        {
            // The online check uses the parent AAN's status, not this object's own IsOnline.
            Boolean? isOnline = GetParent<AAN>().IsOnline;
            if (!isOnline.HasValue || !isOnline.Value)
            {
                SendSysMessage(apl2_run.Properties.Resources.CtrlOfflineIgnored);
                return;
            }

            String action = message.Action;
            switch (action)
            {
                case "HANDLE_ALARMS":
                    // Only TAMPER and POWER_FAIL are cleared, so OFFLINE or NORM stays. The forced
                    // report on AAN is requested only when something was removed.
                    if (_currentStates.RemoveAll(s => s == "TAMPER" || s == "POWER_FAIL") > 0)
                    {
                        sendStates();
                        SendSysMessage(apl2_run.Properties.Resources.CtrlAlarmsHandled);
                        GetParent<AAN>().MakeForcedStateReport();
                    }
                    break;

                default:
                    break;
            }
        }

        #region ISDKObject

        public Byte SDKId
        {
            get { return ItvParams.GetParamAsByte("ctrl_sdk_id"); }
        }

        public SDK.LUNs LUN
        {
            get { return SDK.LUNs.LUNRemoteContr; }
        }

        /// <summary>
        /// The reader commands are built first, each receiving the controller command. That command
        /// is then inserted at index 0, so it leads the list.
        /// </summary>
        private List<AplMsg> getAimSLCfgCmds()
        {
            AANPort port = GetParent<AANPort>();

            AplContrCfgCmd ctrcmd = new AplContrCfgCmd();
            ctrcmd.ContrNumber = SDKId;
            ctrcmd.Command = 1;
            ctrcmd.Port = port.Number;
            ctrcmd.Address = Number;
            ctrcmd.ContrID = 10;
            ctrcmd.ContrType = 10;
            
            // Passed to each reader, and true only for the AMS321 type, not for AMS320 or AMS322.
            Boolean isAIM2SL = ItvParams.GetParamAsInt32("hardware_type") == (Int32)SDK.ContrIds.AMS321;

            List<AplMsg> result = GetValidChilds<AIMReader>((int)SDK.ReaderType.ReaderCount)
                .SelectMany(r => r.GetCfgCmds(ctrcmd, isAIM2SL))
                .ToList();

            result.Insert(0, ctrcmd as AplMsg);

            return result;
        }

        /// <summary>
        /// Only the reader numbered 0 is used. Without it, the list holds just the controller
        /// command.
        /// </summary>
        private List<AplMsg> getAimCfgCmds()
        {
            AANPort port = GetParent<AANPort>();

            AIMReader reader = FindFirstChild<AIMReader>(c => c.Number == 0, false);

            List<AplMsg> result = new List<AplMsg>();

            AplContrCfgCmd ctrcmd = new AplContrCfgCmd();
            ctrcmd.ContrNumber = SDKId;
            ctrcmd.Command = 1;
            ctrcmd.Port = port.Number;
            ctrcmd.Address = Number;
            ctrcmd.ContrID = 103;
            ctrcmd.ContrType = 1;
            if(reader != null)
                result.AddRange(reader.GetCfgCmds(ctrcmd, false));
            result.Insert(0, (AplMsg)(object)ctrcmd);
            return result;
        }

        /// <summary>
        /// The hardware_type parameter decides the builder. An unlisted type sends a system message
        /// and returns an empty list instead of throwing.
        /// </summary>
        internal List<AplMsg> GetCfgCmds()
        {
            switch ((SDK.ContrIds)ItvParams.GetParamAsInt32("hardware_type"))
            {
                case SDK.ContrIds.AMS321:
                case SDK.ContrIds.AMS320:
                case SDK.ContrIds.AMS322:
                    return getAimSLCfgCmds();
                case SDK.ContrIds.AMS102103:
                    return getAimCfgCmds();
                default:
                    SendSysMessage(apl2_run.Properties.Resources.AIMUnknownDevType);
                    return new List<AplMsg>();
            }
        }

        #endregion
    }
}
