/*
 * Represents one reader of an AIM controller and links the reader's parameters, the controller and
 * the reader's input and relay children. GetCfgCmds turns the reader parameters into controller
 * configuration commands, and each valid AIMInput and AIMRelay child adds its own fields to the
 * same command objects. ProcessReport receives controller events, keeps the reader's MODE and
 * alarm entries in _currentStates, and forwards zone and relay events to the matching child.
 * onMessage turns user actions into reader mode commands, access emulation and replies to access
 * requests. ProcessAccessRequest either answers the controller directly or saves the transaction
 * id that a later OP_GRANTED or OP_DENIED reply uses.
 */
using AplSDKCntrs;
using ITV.Misc;
using QuadeDor.apl2_run.Properties;
using SharpUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuadeDor
{
    /// <summary>
    /// подразделение 2-го уровня, считыватель
    /// </summary>
    internal class AIMReader : AplTreeBase, IAplNumbered, ISDKObject, IReportObject
    {
        #region Properties
        public byte SDKId
        {
            get
            {
                // The value is read from the parameters on every access. onInit deletes the reader
                // when rdr_sdk_id is missing or above Utils.MAX_SDK_ID, so a reader that survives
                // init has a usable value here.
                return ItvParams.GetParamAsByte("rdr_sdk_id");
            }
        }

        public SDK.LUNs LUN
        {
            get
            {
                return SDK.LUNs.LUNReader;
            }
        }

        #endregion

        #region Construction
        internal AIMReader(Msg msg) : base(msg) { }

        public int GetMaxCount()
        {
            return 4;
        }
        #endregion
        #region Private methods
        /// <summary>
        /// в режиме имитации режима работы считывателей генерирует
        /// соответсвующие команды
        /// </summary>
        internal void EmulateReaderMode()
        {
            // Runs only when rdr_urm is set. It publishes the configured rdr_rm as a MODE state
            // and sends nothing to the controller.
            if (!getParamBool("rdr_urm"))
            {
                return;
            }
            string newState = String.Format("MODE{0:X2}", getParamByte("rdr_rm"));
            // _currentStates holds at most one MODE entry: the old one is removed before the new
            // one is added, and nothing is sent when the mode has not changed.
            if (!_currentStates.Contains(newState))
            {
                _currentStates.RemoveAll(s => s.StartsWith("MODE"));
                _currentStates.Add(newState);
                sendStates();
            }
        }

        private void redirectEventToChild<T>(AplEvent ev, Predicate<T> p) where T : AplTreeBase, IReportObject
        {
            // Only the first matching child receives the event. If no child matches, the event is
            // dropped without notice.
            T child = FindFirstChild<T>(p, false);
            if (child != null)
            {
                ((IReportObject)child).ProcessReport(ev);
            }        
        }

        private void preProcessSysState(AplEvent ev)
        {
            // Any new status other than 1 counts as a report, and status 1 is passed to
            // addStateAndSend as the non-report case. The event's zone number is read as the
            // reader input type.
            bool isReport = ev.NewStatus != 1;
            switch ((SDK.ReaderInputTypes)ev.ZoneNumber)
            {
                case SDK.ReaderInputTypes.ForceOpen:
                    addStateAndSend(isReport, "CRACKED", "FORCED");
                    break;
                case SDK.ReaderInputTypes.HeldOpen:
                    addStateAndSend(isReport, "HELDED", "HELDED");
                    break;
                case SDK.ReaderInputTypes.TamperInput:
                    // A tamper input does not become a reader state. It is passed up to the AIM
                    // controller, and only in the report case.
                    if (isReport)
                    {
                        GetParent<AIM>().OnReaderTamper();
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        public void ProcessReport(AplEvent ev)
        {
            AIM controller = GetParent<AIM>();
            // Events are ignored while the parent AIM's online status is unknown or false.
            if (!controller.IsOnline.HasValue || !controller.IsOnline.Value)
            {
                return;
            }
            // Type 5 events first update the reader's own FORCED or HELDED state. They are then
            // passed to the input whose Number equals the event's zone number.
            if (ev.Type == 5)
            {
                preProcessSysState(ev);
                redirectEventToChild<AIMInput>(ev, c => c.Number == ev.ZoneNumber);                
            }
            else
            {
                // A tamper alarm is recognised by three checks together: security LUN type,
                // security alarm subtype, and a zone number equal to the tamper event type.
                bool isTamperAlarm = ev.Type == (byte)SDK.LUNs.LUNSecurity &&
                    ev.SubType == (byte)SDK.SecurityEventSubTypes.SecurityAlarm &&
                    ev.ZoneNumber == (byte)SDK.SecurityEventTypes.Tamper;

                // Access events with an in-range reader mode, and tamper alarms, only refresh the
                // MODE state and return here. They never reach relays or inputs.
                if ((ev.Type == (byte)SDK.LUNs.LUNAccess
                     && ev.ReaderMode != (byte)SDK.ReaderModes.RM_outOfRange)
                     || isTamperAlarm)
                {
                    string newState = String.Format("MODE{0:X2}", ev.ReaderMode);
                    if (!_currentStates.Contains(newState))
                    {
                        _currentStates.RemoveAll(s => s.StartsWith("MODE"));
                        _currentStates.Add(newState);
                        sendStates();
                    }
                    return;
                }
                
                // && binds tighter than ||, so this branch matches any relay-sequence subtype, or
                // an access event whose relay mode is not RRM_notTimeZone. An access event gets
                // this far only when its reader mode is out of range.
                if (ev.SubType == (byte)SDK.ReaderSpecificEventTypes.RelaySequence
                    || ev.Type == (byte)SDK.LUNs.LUNAccess
                    && ev.RelayMode != (byte)SDK.ReaderRelayModes.RRM_notTimeZone)
                {
                    redirectEventToChild<AIMRelay>(ev, r => r.Number == ev.RelayNumber);
                }
                else if (ev.SubType == (byte)SDK.ReaderSpecificEventTypes.TypeTechnological)
                {
                    // Technological events take the same path as type 5 events: reader state
                    // first, then the input matching the zone number.
                    preProcessSysState(ev);
                    redirectEventToChild<AIMInput>(ev, i => i.Number == ev.ZoneNumber);
                }                
            }
        }

        private void setMode(int newMode)
        {
            // Mode changes go through the AAN ancestor. When its online status is unknown or
            // false, the change is refused with a system message.
            AAN cont = GetParent<AAN>();
            if (!cont.IsOnline.HasValue || !cont.IsOnline.Value)
            {
                SendSysMessage(Resources.CtrlOfflineIgnored);
            }
            else
            {
                cont.ExecuteAndCheck(new AplReaderModeCtrlCmd()
                {
                    ReaderNumber = (sbyte)this.SDKId,
                    ReaderMode = (byte)newMode
                }, Resources.ReaderModeChange);
            }
        }

        private void emulateHostAccess(Msg message)
        {
            // The method returns without action if person_id is missing or blank, or if no user
            // has that Id.
            if (!message.ContainsParam("person_id"))
            {
                return;
            }
            string personId = message.GetParam("person_id");
            if (String.IsNullOrWhiteSpace(personId))
            {
                return;
            }
            User user = SprParser.Get().IntellectUsers.Values.FirstOrDefault(u => u.Id == personId);
            if (user == null)
            {
                return;
            }
            int showType = GetParent<Root>().CardShowType;
            foreach (User.Card card in user.Cards)
            {
                uint fac = 0, code = 0;
                // The card code must parse as an unsigned integer. With show type 0 the facility
                // must parse too; with any other show type the code alone is enough.
                bool isCodeStr = !String.IsNullOrEmpty(card.Code) && UInt32.TryParse(card.Code, out code);
                bool isFacilityStr = !String.IsNullOrEmpty(card.Facility) && UInt32.TryParse(card.Facility, out fac);
                if (isCodeStr && (showType != 0 || isFacilityStr))
                {
                    // Show type 1 sends the code unchanged. Any other show type packs the low 16
                    // bits of facility and code, so facility 1 and code 2 give 0x00010002.
                    // Reversing the bytes then swaps the byte order, so on a little-endian host
                    // 0x00010002 is sent as 0x02000100.
                    uint cardNumber =
                        showType == 1 ? code : ((fac & 0xFFFF) << 16) | (code & 0xFFFF);
                    byte[] arr = BitConverter.GetBytes(cardNumber).Reverse().ToArray();
                    cardNumber = BitConverter.ToUInt32(arr, 0);
                    var cmd = new AplHostAccessEmulateCmd()
                    {
                        ReaderNumber = SDKId,
                        CardNumber = cardNumber
                    };
                    GetParent<AAN>().ExecuteAndCheck(cmd, "Host access emulation");
                    // Only the first usable card of the user is emulated.
                    return;
                }
            }
        }

        protected override void onMessage(Msg message)
        {

            // A manual_mode parameter takes precedence over the action and is always treated as a
            // mode change.
            if (message.ContainsParam("manual_mode"))
            {
                setMode(message.GetParamAsInt32("manual_mode"));
                return;
            }
            string action = message.Action;
            switch (action)
            {
                case "SET_MODE":
                    setMode(message.GetParamAsInt32("mode"));
                    break;
                case "CHECK_ACCESS":
                    testAccess(message.GetParam("user_id"));
                    break;
                case "LOCK":
                    setMode((int)SDK.ReaderModes.RM_0);
                    break;
                case "CARD_ONLY":
                    setMode((int)SDK.ReaderModes.RM_1);
                    break;
                case "CARD_OR_PIN":
                    setMode((int)SDK.ReaderModes.RM_2);
                    break;
                case "CARD_AND_PIN":
                    setMode((int)SDK.ReaderModes.RM_3);
                    break;
                case "UNLOCK":
                    setMode((int)SDK.ReaderModes.RM_4);
                    break;
                case "FACILITY":
                    setMode((int)SDK.ReaderModes.RM_5);
                    break;
                case "EMULATE_LOCK":
                    setMode((int)SDK.ReaderModes.RM_6);
                    break;
                case "OP_GRANTED":
                case "OP_DENIED":
                    // The reply uses the transaction id saved by the last deferred request in
                    // ProcessAccessRequest. If no such request has arrived, the id is still 0.
                    AAN controller = GetParent<AAN>();
                    controller.Execute(new AplAltReaderCtrlReplyCmd()
                    {
                        TransactionID = _lastOpAcsReqTransactionId,
                        ReaderNumber = SDKId,
                        Command = (byte)(message.Action == "OP_GRANTED"
                            ? (byte)SDK.OperatorAccessCommands.Grant : (byte)SDK.OperatorAccessCommands.Deny)
                    });
                    break;
                case "HANDLE_ALARMS":
                    // Every state not starting with MODE is removed, which leaves only the current
                    // mode. The update and the system message are sent only if something was
                    // removed.
                    if (_currentStates.RemoveAll(s => !s.StartsWith("MODE")) > 0)
                    {
                        sendStates();
                        SendSysMessage(Resources.CtrlAlarmsHandled);
                    }
                    break;
                case "EMULATE_ACCESS":
                    emulateHostAccess(message);
                    break;
            }
        }
        /// <summary>
        /// Written only by ProcessAccessRequest when rdr_acc_type is 1, and read only by the
        /// OP_GRANTED and OP_DENIED reply.
        /// </summary>
        private ushort _lastOpAcsReqTransactionId;

        protected override void onInit(Msg message)
        {
            base.onInit(message);
            // The reader deletes itself after base initialisation if its internal id is missing or
            // empty, or above Utils.MAX_SDK_ID. The first error is reported through the Root
            // object and the second through the reader itself.
            if (!message.ContainsParam("rdr_sdk_id")
                || String.IsNullOrEmpty(message.GetParam("rdr_sdk_id")))
            {
                GetParent<Root>().SendSysMessage(Resources.ReaderBadInternalID);
                this.DeleteObject();
            }
            else
            {
                int rdrId = message.GetParamAsInt32("rdr_sdk_id");
                if (rdrId > Utils.MAX_SDK_ID)
                {
                    SendSysMessage(Resources.ReaderInternalIDLimit);
                    this.DeleteObject();
                }
            }
        }

        private bool isInputMasked(SDK.ReaderInputTypes inputType)
        {
            AIMScInput input = FindFirstChild<AIMScInput>(c => c.Number == (byte)inputType, false);
            // An input that does not exist counts as masked.
            return input == null || input.ItvParams.GetParam("masked") == "1";
        }

        /// <summary>
        /// Resolves IV slot index into an IV number under the AAN parent and a terminal number
        /// under that IV, both matched by CoreId. A missing key or an unresolved IV or terminal
        /// gives (255, 255).
        /// </summary>
        private Tuple<byte, byte> getCmdIVOptions(uint index)
        {
            string ivKey = String.Format("IV.iv_id.{0}", index),
                tKey = String.Format("IV.term_id.{0}", index);
            if (ItvParams.ContainsParam(ivKey) && ItvParams.ContainsParam(tKey))
            {
                string ivId = ItvParams.GetParam(ivKey);
                IV iv = GetParent<AAN>().FindFirstChild<IV>(c => c.CoreId == ivId, false);
                if (iv != null)
                {
                    string tId = ItvParams.GetParam(tKey);
                    IVTerm term = iv.FindFirstChild<IVTerm>(t => t.CoreId == tId, false);
                    if (term != null)
                    {
                        return new Tuple<byte, byte>(iv.Number, term.Number);
                    }
                }
            }
            return new Tuple<byte, byte>((byte)255, (byte)255);
        }

        private void injectCmdIVOptions(AplReaderParamCfgCmd rdrCmd)
        {
            // Slots 0 to 6 fill the command pairs 2/3 through 14/15 in order, so every pair is
            // written, with 255 where nothing resolved.
            for (uint i = 0; i < 7; i++)
            {
                Tuple<byte, byte> ivInfo = getCmdIVOptions(i);
                switch (i)
                {
                    case 0:
                        rdrCmd.Cmd2And3IV = ivInfo.Item1;
                        rdrCmd.Cmd2And3IVTerm = ivInfo.Item2;
                        break;
                    case 1:
                        rdrCmd.Cmd4And5IV = ivInfo.Item1;
                        rdrCmd.Cmd4And5IVTerm = ivInfo.Item2;
                        break;
                    case 2:
                        rdrCmd.Cmd6And7IV = ivInfo.Item1;
                        rdrCmd.Cmd6And7IVTerm = ivInfo.Item2;
                        break;
                    case 3:
                        rdrCmd.Cmd8And9IV = ivInfo.Item1;
                        rdrCmd.Cmd8And9IVTerm = ivInfo.Item2;
                        break;
                    case 4:
                        rdrCmd.Cmd10And11IV = ivInfo.Item1;
                        rdrCmd.Cmd10And11IVTerm = ivInfo.Item2;
                        break;
                    case 5:
                        rdrCmd.Cmd12And13IV = ivInfo.Item1;
                        rdrCmd.Cmd12And13IVTerm = ivInfo.Item2;
                        break;
                    case 6:
                        rdrCmd.Cmd14And15IV = ivInfo.Item1;
                        rdrCmd.Cmd14And15IVTerm = ivInfo.Item2;
                        break;
                }
            }
        }
        /// <summary>
        /// формирует список настроечных комманд для считывателя
        /// </summary>
        /// <param name="remCtrlCfgCmd"></param>
        internal List<AplMsg> GetCfgCmds(AplContrCfgCmd remCtrlCfgCmd, bool isAIM2SL)
        {
            // Number chooses which of the controller command's four device slots names this
            // reader. When ContrID is 103, the reader always takes the first slot. A Number
            // outside 0 to 3 leaves the controller command unchanged.
            switch (remCtrlCfgCmd.ContrID == 103 ? 0 : Number)
            {
                //настроечная команда первого считывателя
                case 0:
                    remCtrlCfgCmd.Dev1Type = (byte)SDK.LUNs.LUNReader;
                    remCtrlCfgCmd.Dev1Num = SDKId;
                    break;
                //второй считыватель
                case 1:
                    remCtrlCfgCmd.Dev2Type = (byte)SDK.LUNs.LUNReader;
                    remCtrlCfgCmd.Dev2Num = SDKId;
                    break;
                //третий считыватель
                case 2:
                    remCtrlCfgCmd.Dev3Type = (byte)SDK.LUNs.LUNReader;
                    remCtrlCfgCmd.Dev3Num = SDKId;
                    break;
                //четвертый считыватель
                case 3:
                    remCtrlCfgCmd.Dev4Type = (byte)SDK.LUNs.LUNReader;
                    remCtrlCfgCmd.Dev4Num = SDKId;
                    break;
            }

            AplReaderParamCfgCmd rdrCmd = new AplReaderParamCfgCmd()
            {
                //это номер считывателя на приборе
                ReaderNumber = this.SDKId,
                StrikeTime = getParamByte("rdr_st"),
                HeldOpenTime = getParamByte("rdr_hot"),
                OfflineMode = getParamByte("rdr_om"),
                UseReaderMode = getParamBool("rdr_urm"),
                ReaderMode = getParamByte("rdr_rm"),
                DenyIfDuress = getParamBool("rdr_did"),
                RequestHostIfDeny = getParamBool("rdr_rhid"),
                RequestHostIfGrant = getParamBool("rdr_rhig"),
                DontWaitUseDoor = getParamBool("rdr_dwud"),
                LocalOnlineDecision = getParamBool("rdr_lod"),
                DownloadReader = getParamBool("rdr_dr"),

                PreAlarmWarning = getParamBool("rdr_paw"),
                TwoCardControl = getParamBool("rdr_tcc"),
                CardFormatsList = (byte)(ItvParams.GetParamAsBool("rdr_ext_frmt")?1:0),
                DidleThreshold = getParamByte("rdr_dt"),
                MaxVisitors = getParamByte("rdr_max_vis"),
                
            };
            injectCmdIVOptions(rdrCmd);
            // The leaving and entering areas are set only when the configured region ids resolve
            // to areas. Otherwise the command keeps its defaults.
            Area a = null;
            if (GetParent<AAN>().TryGetAreaByRegionId(
                ItvParams.GetParam("region_out"), out a))
            {
                rdrCmd.AreaLeaving = a.Number;
            }
            if (GetParent<AAN>().TryGetAreaByRegionId(
                ItvParams.GetParam("region_in"), out a))
            {
                rdrCmd.AreaEntering = a.Number;
            }
            rdrCmd.SpecRecordNum = 0;
            rdrCmd.EnableSoftAPB = getParamBool("rdr_esapb");
            rdrCmd.AllowPulseReset = getParamBool("rdr_apr");
            rdrCmd.DisableFullStrike = getParamBool("rdr_dfs");
            rdrCmd.EnableEPBMask = getParamBool("rdr_eepbm");
            rdrCmd.HostRelayLink = getParamByte("rdr_hrl");
            rdrCmd.EnableDoorBoltMon = getParamBool("rdr_edbm");
            rdrCmd.APBTime = getParamByte("rdr_apbt");
            rdrCmd.LongStrikeTime = getParamByte("rdr_lst");
            rdrCmd.LongHeldTime = getParamByte("rdr_lht");
            rdrCmd.SendStateTable = true;
            rdrCmd.UseFastTurnstile = getParamBool("rdr_uft");

            // Pairing comes from the AIM parent: pair_12 pairs readers 0 and 1, and pair_34 pairs
            // readers 2 and 3. Both EnablePairing and PairReaders are set for a paired reader.
            bool isFirstTwoPaired =
                GetParent<AIM>().ItvParams.GetParam("pair_12") == "1";
            bool isLastTwoPaired =
                GetParent<AIM>().ItvParams.GetParam("pair_34") == "1";
            if ((isFirstTwoPaired && (Number == 0 || Number == 1))
                || (isLastTwoPaired && (Number == 2 || Number == 3)))
            {
                rdrCmd.EnablePairing = true;
                rdrCmd.PairReaders = true;
            }

            //У AIM2SL признак "Парный считыватель" выставляется в любом случае
            if(isAIM2SL)
            {            
                // Only EnablePairing is forced here. PairReaders stays as the pair flags above
                // left it.
                rdrCmd.EnablePairing = true;
            }

            var inputsCfgCmd = new AplReaderAlarmMaskCtrlCmd()
            {
                ReaderNumber = (sbyte)SDKId,
            };

            List<AplZoneToIVLinkCmd> ivLinkCmds = new List<AplZoneToIVLinkCmd>();

            // Each valid input adds its mask flags and mask time zones to rdrCmd and inputsCfgCmd
            // and may append a link command. After that, the valid relays write their settings
            // into rdrCmd.
            GetValidChilds<AIMInput>(7).ToList().ForEach(i => i.FillCfgCmds(rdrCmd, inputsCfgCmd, ivLinkCmds));
            
            rdrCmd.TwoDoorLock = getParamBool("rdr_tdl");
            rdrCmd.DisableAuxReader = getParamBool("rdr_dar");
            rdrCmd.UseGrantPreAlarm = getParamBool("rdr_ugpa");
            GetValidChilds<AIMRelay>(1).ToList().ForEach(r => r.FillCfgCmd(rdrCmd));
            // The result is in this order: reader parameters, input mask command, time-zone action
            // list, then one link command for each input that resolved an IV.
            var result = new List<AplMsg>() { rdrCmd, inputsCfgCmd, getTzActionCmd() };
            result.AddRange(ivLinkCmds.Cast<AplMsg>());
            return result;
        }

        private AplMsg getTzActionCmd()
        {
            // Builds 125 entries for time zones 1 to 125, each sent as device time zone i + 2.
            // Mapped modes are stored one above the device mode, with 0 meaning unused. For
            // example, a pair (3, 0) gives UseStartMode true, StartMode 2, UseEndMode false and
            // EndMode 0. Time zones not in the map get both flags false.
            Dictionary<int, Tuple<byte, byte>> tzMap = Utils.ParseTzMap(ItvParams);
            List<AplReaderTZActionListEntry> tzEntries = new List<AplReaderTZActionListEntry>();
            for (int i = 1; i <= 125; i++)
            {
                AplReaderTZActionListEntry entry = new AplReaderTZActionListEntry()
                {
                    TZ = (byte)(i + 2)
                };
                if (!tzMap.ContainsKey(i))
                {
                    entry.UseStartMode = false;
                    entry.UseEndMode = false;
                }
                else
                {
                    Tuple<byte, byte> modes = tzMap[i];
                    entry.UseStartMode = modes.Item1 != 0;
                    entry.StartMode = (byte)(entry.UseStartMode ? modes.Item1 - 1 : 0);
                    entry.UseEndMode = modes.Item2 != 0;
                    entry.EndMode = (byte)(entry.UseEndMode ? modes.Item2 - 1 : 0);
                }
                tzEntries.Add(entry);
            }
            return new AplSetReaderTZActionListCmd()
            {
                ReaderNumber = (sbyte)SDKId,
                ActionArray = tzEntries.Cast<object>().ToArray()
            };
        }

        private void testAccess(string userId)
        {
            var parser = SharpUtils.SprParser.Get();
            User user;
            // Only logs the access state computed for the user at this reader and its entering
            // region. Nothing is sent to the controller.
            if (!parser.IntellectUsers.TryGetValue(userId, out user) || user == null)
            {
                Utils.DebugInfo("host test access. User not found.", String.Empty);
            }
            else
            {
                var state = user.CheckAccessState(
                    CoreId, CoreType, true, true, ItvParams.GetParam("region_in"));
                Utils.DebugInfo("host test access",
                    String.Format("User: {0}, state: {1}",
                    (user == null ? "unknown" : user.Id), state.ToString()));
            }
        }

        internal void ProcessAccessRequest(AplAccReqNotify request)
        {
            SprParser parser = SprParser.Get();
            User user = null;
            // A user is looked up only for key-number events. For any other event the user stays
            // null, and a direct reply is always Deny.
            if (request.EventType == (byte)SDK.AccessEventTypes.KeyNumberPresented)
            {
                int showType = GetParent<Root>().CardShowType;
                string fac = String.Empty;
                string card = String.Empty;
                // Show type 0 splits the number: the low 16 bits are the card code and the high 16
                // bits the facility, so 0x00010002 gives card 2 and facility 1. Other show types
                // use the whole number as the code and leave the facility empty, so only cards
                // with an empty or all-zero facility can match.
                if (showType == 0)
                {
                    uint num = request.CardNumber & 0x0000FFFF;
                    card = num.ToString();
                    num = (request.CardNumber >> 16) & 0x0000FFFF;
                    fac = num.ToString();
                }
                else
                {
                    uint num = request.CardNumber;
                    card = num.ToString();
                }
                // Leading zeros are ignored on both sides, so a stored code 0002 matches card 2.
                // The first user with any matching card is taken.
                user = parser.IntellectUsers.Values.FirstOrDefault(
                    u => u.Cards.FirstOrDefault(
                        c => c.Code.TrimStart('0') == card.TrimStart('0')
                                && c.Facility.TrimStart('0') == fac.TrimStart('0')) != null);
            }
            // When rdr_acc_type is 1, the decision is deferred: the transaction id is saved,
            // OP_REQUEST goes out with the event details and the user id if one was found, and the
            // controller gets no answer until OP_GRANTED or OP_DENIED.
            if (ItvParams.GetParamAsInt32("rdr_acc_type") == 1)
            {
                _lastOpAcsReqTransactionId = request.TransactionID;
                Msg notify = new Msg(CoreType, CoreId, "OP_REQUEST");
                notify.SetParamInt("sdk_type", request.EventType);
                notify.SetParamInt("sdk_subtype", request.EventSubType);
                notify.SetParamInt("sdk_rdr_mode", request.ReaderMode);
                if (user != null)
                {
                    notify.SetParam("param1", user.Id);
                }
                TreeBase.SendMessage(notify);
                return;
            }
            // Otherwise the reply starts as Deny and becomes Grant only for a known user whose
            // access state is AccessAllowed.
            AplAltReaderCtrlReplyCmd cmd = new AplAltReaderCtrlReplyCmd()
            {
                TransactionID = request.TransactionID,
                ReaderNumber = request.ReaderNumber,
                Command = (byte)SDK.OperatorAccessCommands.Deny
            };
            if (user != null)
            {
                var state = user.CheckAccessState(
                    this.CoreId, this.CoreType, true, true, this.ItvParams.GetParam("region_in"));
                Utils.DebugInfo("host access", String.Format(
                    "User: {0}, state: {1}", user.Id, state.ToString()));
                if (state == AccessState.AccessAllowed)
                {
                    cmd.Command = (byte)SDK.OperatorAccessCommands.Grant;
                    Area a;
                    // A user with anti-passback set is still denied when the request's area equals
                    // the area this reader enters.
                    if (user.IsApb && GetParent<AAN>().TryGetAreaByRegionId(
                        ItvParams.GetParam("region_in"), out a) && request.Area == a.Number)
                    {
                        cmd.Command = (byte)SDK.OperatorAccessCommands.Deny;
                    }
                }
            }
            else
            {
                Utils.DebugInfo("host access", "Unknown user");
            }
            GetParent<AAN>().Execute(cmd);
        }
    }
}
