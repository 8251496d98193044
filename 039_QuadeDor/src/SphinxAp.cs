/*
 * Represents one Sphinx access point in the Intellect object tree and translates between the
 * device server and core messages. Device callbacks for state, quality, variable, event and
 * access-request packets update _state and the inherited _currentStates list. Changes are then
 * reported as core messages through SendMessage and compareAndSendNewStates. Access requests are
 * decided locally from card, level, timezone and region data, then either answered directly or
 * forwarded to the operator, whose OP_ACCESS or OP_DENIED reply comes back through onMessage.
 * Operator commands arriving in onMessage become device packets sent through Server, addressed by
 * the ap_id the object registered under in onInit.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using QuadeDor.Connection;
using QuadeDor.DeviceProtocol;
using SharpUtils;
using ITV.Misc;

using Properties = QuadeDor.norrinix_run.Properties;

namespace QuadeDor
{
    class SphinxAp : SphinxTreeBase
    {
        /// <summary>
        /// Snapshot of the device's link and mode as reported by the server; it cannot change once
        /// built, so OnStateEvent compares each new instance against the stored one to detect
        /// changes.
        /// </summary>
        public class ApState
        {
            public enum ApMode
            {
                Normal = 0,
                Locked = 1, 
                Unlocked = 2
            }

            public ApMode Mode { get; private set; }

            public bool IsOnline { get; private set; }

            public ApState(bool isOnline, ApMode mode)
            {
                IsOnline = isOnline;
                Mode = mode;
            }
        }

        /// <summary>
        /// Set when a USE_TABNUM_FIELD message arrives and passed to every event's CreateMsg;
        /// nothing here clears it again.
        /// </summary>
        private bool _useTabnum;

        /// <summary>
        /// Last link quality on the raw 0–255 scale; null until the first OnQualityEvent, so the
        /// first reading is stored without being announced.
        /// </summary>
        private byte? _quality;

        /// <summary>
        /// Last state passed to OnStateEvent; reset to null by OnServerLost, which makes the next
        /// OnStateEvent resend the link message.
        /// </summary>
        private ApState _state;

        /// <summary>
        /// True from construction and after each link loss until an AccessGranted event arrives;
        /// while true, events are built with AutoPass.Disable instead of the configured auto-pass
        /// flags.
        /// </summary>
        private bool _waitMissEvents;

        /// <summary>
        /// Device address used to register with Server and in every outgoing packet; the configured
        /// value is truncated to 16 bits.
        /// </summary>
        public ushort ApId => (ushort) ItvParams.GetParamAsInt32("ap_id");

        public string IntellectId => ItvParams.SourceId;

        public SphinxAp(Msg settings)
            : base(settings)
        {
            _state = new ApState(false, ApState.ApMode.Normal);
            _waitMissEvents = true;
        }

        public void OnOpRequest(SphinxPacket packet)
        {
            
        }

        /// <summary>
        /// Combines the two configuration switches into AutoPass flags, with entry in bit 0 and
        /// exit shifted into bit 1: entry=1 and exit=1 give 3, and exit=1 alone gives 2.
        /// </summary>
        private AutoPass getAutoPass()
        {
            AutoPass result = AutoPass.Disable;
            result |= (AutoPass)ItvParams.GetParamAsInt32("auto_acs_entry");
            result |= (AutoPass)(ItvParams.GetParamAsInt32("auto_acs_exit") << 1);
            return result;
        }

        private void checkPower(bool isAccu)
        {
            // changed is true only when the accumulator flag differs from whether POWER_ACCU is
            // already listed, so the set-state message goes out once per transition rather than on
            // every report.
            var changed = isAccu != _currentStates.Contains("POWER_ACCU");
            if (isAccu && changed)
                _currentStates.Add("POWER_ACCU");
            else if (!isAccu)
                _currentStates.Remove("POWER_ACCU");

            if (changed)
                SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, _currentStates.ToArray()));
        }

        public void OnDeviceVariables(SphinxPacket packet)
        {
            Dictionary<int, bool> values = SphinxUtils.ParseDeviceVariable(packet);
            // The variable group number at offset 4 selects the handler. In group 13, variable 28
            // is the accumulator flag passed to checkPower. Group 21 holds output states, which
            // are handed to every SphinxOutput child.
            switch (SphinxUtils.GetInt32(packet, 4))
            {
                case 13:
                    checkPower(values[28]);
                    break;
                case 21:
                    FindAllChildren<SphinxOutput>(o => true).ForEach(o => o.OnOutputStates(values));
                    break;
            }
        }

        public void OnQualityEvent(byte quality)
        {
            // Only a change from a previous reading is announced. The percentage is
            // quality*100/255 with integer division, so 255 gives 100 and 128 gives 50.
            if (_quality != null && _quality.Value != quality)
            {
                Msg notifyId = new Msg(CoreType, CoreId, "SYSTEM_MESSAGE", "");
                notifyId.SetParam("param0", string.Format(Properties.Resources.Quality, (byte)(quality * 100 / 255)));
                SendMessage(notifyId);

                Msg qualityMsg = new Msg(CoreType, CoreId, "PROGRESS_PARAMS", "");
                qualityMsg.SetParamInt("value", (byte)(quality * 100 / 255));
                qualityMsg.SetParam("color", "255:100:0");
                qualityMsg.SetParamInt("hide_progress", 0);
                SendMessage(qualityMsg);
            }

            // While online, each quality report also polls output variables (group 21), but only
            // when the access point has at least one child object to receive them.
            if (_state != null && _state.IsOnline)
                if (FindFirstChild<TreeBase>(_ => true) != null)
                    Server.SendAsync(new PktRequestDeviceVariable(21, ApId));

            _quality = quality;
        }

        public void OnServerEvent(DevEventBase ev)
        {
            // The first granted access ends the wait started at construction or by a link loss,
            // and it already applies to this event's messages.
            if (ev.Type == EventType.AccessGranted)
                _waitMissEvents = false;

            // Messages are built before SetState so they reflect the event itself, and they are
            // sent only after the state list has been republished.
            var list = ev.CreateMsg(this, _useTabnum, _waitMissEvents ? AutoPass.Disable : getAutoPass());

            // SetState may edit _currentStates in place; a true result republishes the whole list.
            if (ev.SetState(ref _currentStates))
                compareAndSendNewStates(_currentStates, true);
            

            foreach (var message in list)
            {
                SendMessage(message);
            }
        }

        /// <summary>
        /// Synchronized so that reading and then replacing _state happens as one step per call.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void OnStateEvent(ApState state, bool forced = false)
        {
            // A link message is sent when there is no previous state or the online flag flipped.
            // Going online also requests variable group 13 so checkPower can restore POWER_ACCU;
            // going offline re-arms _waitMissEvents.
            if (_state == null || (state != null && _state.IsOnline != state.IsOnline))
            {
                SendMessage(state.IsOnline ? "LINK_SET" : "LINK_LOST", "");
                
                if (state.IsOnline)
                    Server.SendAsync(new PktRequestDeviceVariable(13, ApId));
                else
                    _waitMissEvents = true;
            }

            // The first entry is LOST unless the report is online. In that case it is replaced by
            // the mode name, and the FIRE, CRACKED, POWER_ACCU and HELD flags are carried over
            // from _currentStates, so an offline report drops them.
            var currentStates = new List<string> {"LOST"};

            if (state != null && state.IsOnline)
            {
                string stateMsg = null;
               
                switch (state.Mode)
                {
                    case ApState.ApMode.Normal:
                        stateMsg = "NORMAL";
                        currentStates[0] = "NORMAL";
                        break;
                    case ApState.ApMode.Locked:
                        stateMsg = "LOCKED";
                        currentStates[0] = "LOCKED";
                        break;
                    case ApState.ApMode.Unlocked:
                        stateMsg = "UNLOCKED";
                        currentStates[0] = "UNLOCKED";
                        break;
                }

                if (stateMsg != null)
                {
                    // The mode action itself is sent only when the mode differs from the stored
                    // one.
                    if (_state == null || _state.Mode != state.Mode)
                    {
                        SendMessage(stateMsg, "");
                    }
                }

                if (_currentStates.Contains("FIRE"))
                    currentStates.Add("FIRE");
                if (_currentStates.Contains("CRACKED"))
                    currentStates.Add("CRACKED");
                if (_currentStates.Contains("POWER_ACCU"))
                    currentStates.Add("POWER_ACCU");
                if (_currentStates.Contains("HELD"))
                    currentStates.Add("HELD");
            }
            
            compareAndSendNewStates(currentStates, forced);
            // Stored last, so every comparison above still sees the previous state.
            _state = state;
        }

        public void OnServerLost()
        {
            // Only an online access point is marked LOST; clearing _state makes the next
            // OnStateEvent treat its report as a link change.
            if(_state != null && _state.IsOnline)
            {
                compareAndSendNewStates(new[] {"LOST"});
                _state = null;
            }
        }

        /// <summary>
        /// Returns this user's arm/disarm rights at this object: 8 for arm, 4 for disarm, 12 for
        /// both (8|4), and 0 when no rule applies.
        /// </summary>
        private byte getRuleFlags4(User user)
        {
            SprParser parser = SprParser.Get();
            // Rules with timezone -2 are ignored. Among the remaining rules that match this object
            // and grant arm or disarm, the first one whose timezone is -1 or an active Intellect
            // timezone decides.
            var rules = parser.GetAccessPoints(user, true).Where(ap => ap.TimeZone != -2 &&
                ap.Type == CoreType && ap.Id == CoreId && (ap.Arm || ap.Disarm)).ToList();

            if (rules.Count() > 0)
            {
                Level.AccessPoint ap = rules.FirstOrDefault(apd => apd.TimeZone == -1 || (parser.IntellectTimeZones.ContainsKey(apd.TimeZone) && parser.IntellectTimeZones[apd.TimeZone].IsActive));
               
               
                if (ap != null)
                {
                    if (ap.Arm && ap.Disarm)
                        return 12;
                    if (ap.Disarm)
                        return 4;
                    if (ap.Arm)
                        return 8;
                }
            }
            return 0;
        }

        /// <summary>
        /// Splits the intervals by position: even indexes are entry windows and odd indexes are
        /// exit windows, and with an odd count the last interval serves both. With three intervals,
        /// entry uses 0 and 2 and exit uses 1 and 2. Returns whether the current time falls in a
        /// window for the requested direction.
        /// </summary>
        private static bool checkBidirectionalTimezone(Timezone tz, bool isEntry)
        {
            List<Timezone.Interval> entryIntervals = new List<Timezone.Interval>();
            List<Timezone.Interval> exitIntervals = new List<Timezone.Interval>();

            for (int interval = 0; interval < tz.Intervals.Count; interval += 2)
            {
                entryIntervals.Add(tz.Intervals[interval]);
                if (interval == tz.Intervals.Count - 1)
                    exitIntervals.Add(tz.Intervals[interval]);
                else
                {
                    if ((interval + 1) < tz.Intervals.Count)
                        exitIntervals.Add(tz.Intervals[interval + 1]);
                }
            }

            return (isEntry ? entryIntervals : exitIntervals).Any(interval => interval.Includes(DateTime.Now));
        }

        /// <summary>
        /// Maps the card lookup and access check to device reason codes. These are 3 for an unknown
        /// card, 1 for expired or not yet valid, 5 for wrong access point or level, 6 for wrong
        /// timezone, 7 for antipassback and 4 for any other result. 255 means allowed, and then
        /// ruleFlags4 carries the arm/disarm bits.
        /// </summary>
        private byte getITDenyReason(ushort fac, ushort code, bool isEntry, out User user, out byte ruleFlags4)
        {
            ruleFlags4 = 0;

            user = User.GetUserByCard(fac.ToString(), code.ToString());

            if (user == null)
                return 3;

            byte denyReason = 4;

            // The region for the check comes from region_in or region_out, depending on the
            // direction.
            switch (user.CheckAccessState(CoreId, CoreType, true, true, ItvParams.GetParam(isEntry ? "region_in" : "region_out")))
            {
                case AccessState.AccessAllowed:
                    ruleFlags4 = getRuleFlags4(user);
                    denyReason = 255;
                    break;

                case AccessState.Antipassback:
                    denyReason = 7;
                    break;
                case AccessState.CardExpired:
                    // With IncludeDay set, a card that expires today still passes; a missing
                    // expiry date counts as DateTime.MaxValue and so never matches today.
                    if (Server.IncludeDay)
                    {
                        DateTime date = (user.Expired != null) ? user.Expired.Value : DateTime.MaxValue;

                        if (date.Date == DateTime.Now.Date)
                        {
                            ruleFlags4 = getRuleFlags4(user);
                            denyReason = 255;
                            break;
                        }
                    }

                    denyReason = 1;
                    break;
                case AccessState.DateHasNotCome:
                    denyReason = 1;
                    break;
                case AccessState.WrongAccessPoint:
                case AccessState.NeverLevel:
                case AccessState.WrongLevel:
                    denyReason = 5;
                    break;

                case AccessState.WrongTimezone:
                    denyReason = 6;
                    break;
            }

            // In bidirectional mode, an allowed user without an always level is checked again. If
            // their levels tie this access point to specific timezones (not -1 or -2) and none of
            // those is open for this direction now, the result becomes 6.
            if (denyReason == 255 && SphinxUtils.IsBidirectionalMode() && !user.IsAlwaysLevel)
            {
                SprParser parser = SprParser.Get();
                var aps = parser.GetLevels(user, true).SelectMany(l => l.AccessPoints
                    .Where(ap => ap.Type == "SPHINX_AP" && ap.Id == CoreId && ap.TimeZone != -2 && ap.TimeZone != -1)).ToList();

                if (aps.Count > 0 && !aps.Any(ap => checkBidirectionalTimezone(parser.IntellectTimeZones[ap.TimeZone], isEntry)))
                    denyReason = 6;
            }
            return denyReason;
        }

        /// <summary>
        /// Answers one card request from the device with a PktPolicyReply carrying the request id;
        /// the sends are not awaited.
        /// </summary>
        public void OnAccessRequest(SphinxPacket packet, Transport comm)
        {
            List<byte> userData = packet.UserData;
            // With fewer than 4 bytes there is no request id, so nothing can be answered.
            if (userData == null || userData.Count < 4)
                return;

            int requestId = SphinxUtils.GetInt32(userData, 0);
            ushort facCode, code;

            // Requests too short to hold the direction byte at offset 20 are rejected with reason
            // 3.
            if (userData.Count < 21)
            {
                comm.SendAsync(new PktPolicyReply(requestId, 3, 0, 0, 0, 0)).ContinueWith(t => { });
                return;
            }

            // Byte 8 gives the card format. Wiegand international has an 8-bit facility at 9 and a
            // 16-bit code at 10. Universal has a 16-bit facility at 9 and a code at 11. Any other
            // format gets reason 3.
            if (packet.UserData[8] == (byte)RuleType.RULE_TYPE_WIEGAND_INTERNATIONAL)
            {
                facCode = packet.UserData[9];
                code = SphinxUtils.GetUInt16(packet.UserData, 10);
            }
            else if (packet.UserData[8] == (byte)RuleType.RULE_TYPE_UNIVERSAL)
            {
                facCode = SphinxUtils.GetUInt16(packet.UserData, 9);
                code = SphinxUtils.GetUInt16(packet.UserData, 11);
            }
            else
            {
                comm.SendAsync(new PktPolicyReply(requestId, 3, 0, 0, 0, 0)).ContinueWith(t => { });
                return;
            }

            EntryType entryType = (EntryType)packet.UserData[20];

            byte denyReason = getITDenyReason(facCode, code, entryType == EntryType.ENTRY_IN, out var user, out byte ruleFlags4 );

            // When the direction's acs_ctrl switch is 0, the local decision and the arm/disarm
            // flags are sent as the final answer.
            bool notConnectedToIT = ItvParams.GetParamAsInt32(entryType == EntryType.ENTRY_IN ? "acs_ctrl_entry" : "acs_ctrl_exit") == 0;

            if (notConnectedToIT)
            {
                comm.SendAsync(new PktPolicyReply(requestId, denyReason, 0, 0, ruleFlags4, 0)).ContinueWith(t => { });

                return;
            }

            // Otherwise the reply carries 32 for entry or 16 for exit, and the decision is raised
            // as OP_REQUEST_IN or OP_REQUEST_OUT. onMessage then sends the operator's OP_ACCESS or
            // OP_DENIED answer back to the device.
            comm.SendAsync(new PktPolicyReply(requestId, denyReason, (byte)(entryType == EntryType.ENTRY_IN ? 32 : 16), 0, 0, 0)).ContinueWith(t => { });

            Msg message = new Msg(ItvParams.SourceType, ItvParams.SourceId,
                 entryType == EntryType.ENTRY_IN ? "OP_REQUEST_IN" : "OP_REQUEST_OUT", String.Empty);

            message.SetParamInt("deny_reason", denyReason);
            message.SetParamInt("facility_code", facCode);
            message.SetParamInt("card", code);
            if (user != null)
                message.SetParam("param1", user.Id);

            TreeBase.SendMessage(message);
        }

        override protected void onInit(Msg message)
        {
            base.onInit(message);
            // Registering by ApId lets Server route device packets to this object.
            Server.RegisterAp(ApId, this);
        }

        override protected void onSetParams(Msg oldParams)
        {
            int newId = oldParams.GetParamAsInt32("ap_id");
            // When ap_id changed, the registration under the value from oldParams is dropped and
            // the object is registered under the current ApId.
            if(ApId != newId)
            {
                Server.UnregisterAp(newId, this);
                Server.RegisterAp(ApId, this);
            }
        }

        override protected void onDelete()
        {
            Server.UnregisterAp(ApId, this);
        }

        /// <summary>
        /// Unknown actions return without sending anything. _state is not changed here; it changes
        /// only when a later OnStateEvent arrives.
        /// </summary>
        internal void ControlAp(Msg msg)
        {
            string apControl = msg.Action;
            ApState.ApMode mode;
            string message;

            switch (apControl)
            {
                case "NORM":
                    mode = ApState.ApMode.Normal;
                    message = Properties.Resources.EchoNormal;
                    break;
                case "LOCK":
                    mode = ApState.ApMode.Locked;
                    message = Properties.Resources.EchoBlock;
                    break;
                case "UNLOCK":
                    mode = ApState.ApMode.Unlocked;
                    message = Properties.Resources.EchoUnblock;
                    break;
                default:
                    return;
            }

            Server.SendAsync(new PktChangeMode((int)mode, ApId));
            // The operator notice is skipped when the resource text is blank.
            if (!String.IsNullOrWhiteSpace(message))
                SphinxUtils.NotifyWithOperator(this, message, msg.GetParam("operator"));
        }

        override protected void onMessage(Msg message)
        {
            string message2 = string.Empty;

            switch (message.Action)
            {
                case "USE_TABNUM_FIELD":
                    _useTabnum = true;
                    break;
                case "OP_DENIED":
                case "OP_ACCESS":
                    // Carries the operator's decision on a forwarded access request: 1 for access,
                    // 0 for denial.
                    Server.SendAnswerOpReq(new PktOpReply(ApId, message.Action == "OP_ACCESS" ? (byte) 1 : (byte) 0));
                    message2 = message.Action == "OP_ACCESS" ? Properties.Resources.EchoOpAccess : Properties.Resources.EchoOpDenied;
                    break;
                case "NORM":
                case "LOCK":
                case "UNLOCK":
                    ControlAp(message);
                    // Returns early because ControlAp sends its own notice.
                    return;
                case "RESET":
                    Server.SendAsync(new PktResetDevice(ApId));
                    message2 = Properties.Resources.EchoReset;
                    break;
                case "OPEN_IN":
                case "OPEN_OUT":
                    Server.SendAsync(new PktOpenDirectionRequest(ApId, message.Action == "OPEN_IN" ? (byte)EntryType.ENTRY_IN : (byte)EntryType.ENTRY_OUT));
                    message2 = Properties.Resources.EchoOpen;
                    break;
                case "PROCESS_ALARM":
                    // Clears FIRE and CRACKED and republishes the list. It then reapplies the
                    // stored state with forcing, so the mode entry and remaining flags are
                    // rebuilt, and finally requests all states from the device.
                    _currentStates.RemoveAll(s => s == "FIRE" || s == "CRACKED");
                    compareAndSendNewStates(_currentStates, true);
                    if (_state != null)
                        OnStateEvent(_state, true);
                    Server.SendAsync(new PktAllStateRequest());
                    message2 = Properties.Resources.EchoProcessed;
                    break;
                default:
                    break;
            }

            // Actions without an echo text leave message2 empty and send no notice; this includes
            // unknown actions and USE_TABNUM_FIELD.
            if (!string.IsNullOrWhiteSpace(message2))
                SphinxUtils.NotifyWithOperator(this, message2, message.GetParam("operator"));
        }
    }
}
