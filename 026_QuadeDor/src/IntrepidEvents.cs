/*
 * Defines the string names for device events, states and commands, and the MultiState tracker that
 * turns raw per-object status into outgoing messages. Callers update a MultiState through
 * ChangeCommState and ChangeSubState, then call ComparePrevAndProcessToCore. That method compares
 * the current link state and sub-state bits with the snapshot saved on the previous call. Each
 * difference becomes an event name passed to the owner's SendMessage, and the collected state
 * names go out together in one set-state message. The current values then become the new snapshot.
 * CleanStates, or a link that is Lost or Invalid, wipes the bits and drops the snapshot, so the
 * next report starts from scratch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeDor.intrepid3_run.Properties;

namespace QuadeDor
{
    /// <summary>
    /// Event names passed to the owner's SendMessage. The class holds only constants, and the
    /// protected constructor together with abstract keeps it from being instantiated.
    /// </summary>
    abstract internal class IntrepidEvents
    {
        protected IntrepidEvents() { }
        internal const string ARMED = "ARMED";
        internal const string UNARMED = "UNARMED";

        internal const string ALARM = "ALARM";
        internal const string NORM = "NORM";

        internal const string SET_ALARM_POINT = "SET_ALARM_POINT";
        internal const string DEL_ALL_AP = "DEL_ALL_AP";
        internal const string DEL_ALARM_POINT = "DEL_ALARM_POINT";

        internal const string CABLE_FAULT = "CABLE_FAULT";
        internal const string CABLE_NORM = "CABLE_NORM";

        internal const string TAMPER_ALARM = "TAMPER_ALARM";
        internal const string TAMPER_NORM = "TAMPER_NORM";

        internal const string TRAP_ALARM = "TRAP_ALARM";
        internal const string TRAP_NORM = "TRAP_NORM";

        internal const string UTIL_ACTIVE = "UTIL_ACTIVE";
        internal const string UTIL_INACTIVE = "UTIL_INACTIVE";

        internal const string SYSTEM_MESSAGE = "SYSTEM_MESSAGE";

        //device events
        internal const string INVALID = "INVALID";
        internal const string BAD_EVENT = "BAD_EVENT";
        internal const string DEVICE_TIME = "DEVICE_TIME";
        internal const string INITIALIZED = "INITIALIZED";

        internal const string SENSOR_NORM = "SENSOR_NORM";
        internal const string SENSOR_ALARM = "SENSOR_ALARM";
        internal const string PATH_NORM = "PATH_NORM";
        internal const string PATH_ALARM = "PATH_ALARM";
        internal const string AUX_NORM = "AUX_NORM";
        internal const string AUX_ALARM = "AUX_ALARM";
        internal const string SERVICE_NORM = "SERVICE_NORM";
        internal const string SERVICE_ALARM = "SERVICE_ALARM";

        internal const string DISCOVER_STATUS = "DISCOVER_STATUS";

        internal const string PARSE_ERROR = "PARSE_ERROR";

        //mtp
        internal const string CABLE_A_ALARM = "CABLE_A_ALARM";
        internal const string CABLE_A_NORM = "CABLE_A_NORM";
        internal const string CABLE_B_ALARM = "CABLE_B_ALARM";
        internal const string CABLE_B_NORM = "CABLE_B_NORM";
        internal const string MTP_FAILURE = "MTP_FAILURE";
        internal const string MTP_NORM = "MTP_NORM";

        //RLU
        internal const string TOOL_ACTIVE = "TOOL_ACTIVE";
        internal const string TOOL_INACTIVE = "TOOL_INACTIVE";

        //scripts
        internal const string LOST = "LOST";
        internal const string LINK_OK = "LINK_OK";
        internal const string CELLS_STATUS = "CELLS_STATUS";
        internal const string PORT_OPENED = "PORT_OPENED";
        internal const string PORT_FAILED = "PORT_FAILED";
        internal const string BACKUP_OPENED = "BACKUP_OPENED";
        internal const string BACKUP_FAILED = "BACKUP_FAILED";
        internal const string SEARCH_BEGIN = "SEARCH_BEGIN";
        internal const string SEARCH_END = "SEARCH_END";

        //core
        internal const string PROGRESS = "PROGRESS";
        internal const string ERROR = "ERROR";

        internal const string ALARM_DISTANCE = "ALARM_DISTANCE";

        internal const string EXT_ALARM = "EXT_ALARM";
        internal const string FALSE_ALARM = "FALSE_ALARM";
        internal const string END_EXT_ALARM = "END_EXT_ALARM";
    }

    /// <summary>
    /// State names collected for the set-state message. UNARMED, EXT_ALARM and FALSE_ALARM reuse
    /// the event constants, so an event and its state carry the same string.
    /// </summary>
    abstract internal class IntrepidStates
    {
        protected IntrepidStates() { }
        internal const string LOST = "LOST";
        internal const string NORM = "NORM";
        internal const string INVALID = "INVALID";
        internal const string ALARM = "ALARM";

        internal const string PATH = "PATH";
        internal const string TRAP = "TRAP";
        internal const string SENSOR = "SENSOR";
        internal const string TAMPER = "TAMPER";
        internal const string SERVICE = "SERVICE";
        internal const string AUX = "AUX";
        internal const string UTIL = "UTIL";
        internal const string CABLE = "CABLE";
        internal const string UNARMED = IntrepidEvents.UNARMED;
        internal const string LONG_ALARM = "LONG_ALARM";
        internal const string WAS_ALARM = "WAS_ALARM";

        internal const string EXT_ALARM = IntrepidEvents.EXT_ALARM;
        internal const string FALSE_ALARM = IntrepidEvents.FALSE_ALARM;

        /// <summary>
        /// Holds one object's link state and its sub-state bits, plus a snapshot of both as last
        /// reported, so that only changes are turned into messages.
        /// </summary>
        public class MultiState
        {
            /// <summary>
            /// Equals the number of SubStateMasks names. Bits are indexed by (int)mask, so the enum
            /// values must run 0..n-1.
            /// </summary>
            private readonly int _subStatesCount;
            private IntrepidBaseObj _owner;

            /// <summary>
            /// Snapshot taken at the end of the last processed compare. A null _prevSubStates means
            /// there is no baseline, and applySubState then reports every set bit as new.
            /// </summary>
            private CommState _prevComm;
            private System.Collections.BitArray _prevSubStates;

            private CommState _comm;
            private System.Collections.BitArray _subStates;


            /// <summary>
            /// Raised only from ChangeCommState, and only when the state really changes.
            /// </summary>
            public event EventHandler CommStateChanged;

            public MultiState(IntrepidBaseObj owner)
            {
                _owner = owner;
                _subStatesCount = Enum.GetNames(typeof(SubStateMasks)).Count();
                _comm = CommState.Unknown;
                _subStates = new System.Collections.BitArray(_subStatesCount);
                _prevComm = CommState.Unknown;
                _prevSubStates = null;
            }

            public bool IsOnline
            {
                get { return _comm == CommState.Norm; }
            }

            public bool IsUnarmed
            {
                get { return _subStates.Get((int)SubStateMasks.Unarmed); }
            }

            /// <summary>
            /// Setting the same state again returns early, so _prevComm is not overwritten and no
            /// event fires.
            /// </summary>
            public void ChangeCommState(CommState state)
            {
                if (_comm == state)
                {
                    return;
                }
                _prevComm = _comm;
                _comm = state;
                onCommStateChanged();
            }

            /// <summary>
            /// Clears all bits and the snapshot but keeps a previous Lost. If the link is still
            /// lost at the next compare, the repeated-Lost guard then suppresses a second LOST
            /// report.
            /// </summary>
            public void CleanStates()
            {
                if (_prevComm != CommState.Lost)
                {
                    _prevComm = CommState.Unknown;
                }
                _prevSubStates = null;
                _subStates = new System.Collections.BitArray(_subStatesCount);
            }

            private void onCommStateChanged()
            {
                // The handler is copied to a local before the null check, so it cannot become null
                // between the check and the call.
                EventHandler commStateChanged = CommStateChanged;
                if (commStateChanged != null)
                {
                    commStateChanged(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// While the Unarmed bit is set, every other mask is ignored. Only Unarmed itself can
            /// be cleared or set.
            /// </summary>
            public void ChangeSubState(SubStateMasks mask, bool state)
            {
                if ((IsUnarmed) && (mask != SubStateMasks.Unarmed))
                {
                    return;
                }
                _subStates.Set((int)mask, state);
            }

            /// <summary>
            /// armDisarmParam0 is attached only to ARMED and UNARMED events. Every other event is
            /// sent with an empty parameter.
            /// </summary>
            public void ComparePrevAndProcessToCore(string armDisarmParam0 = "")
            {
                //compare comm
                var events = new List<string>();
                var subStates = new List<string>();
                // The first compare after construction only promotes Unknown to Norm. It sends
                // nothing and takes no snapshot, so reporting starts on the next call.
                if (_comm == CommState.Unknown)
                {
                    _comm = CommState.Norm;
                }
                else if (!((_prevComm == _comm) && ((_comm == CommState.Lost) || (_comm == CommState.Invalid))))
                {
                    // This branch is reached unless the link was already Lost or Invalid on the
                    // last compare and still is. That guard sends LOST or INVALID once, not on
                    // every poll.
                    switch (_comm)
                    {
                        case CommState.Invalid:
                        case CommState.Lost:

                            // A lost or invalid link replaces all reports with a single LOST or
                            // INVALID. It also wipes the bits and drops the baseline, so after
                            // recovery every still-active bit is reported again as new.
                            events.Clear();
                            events.Add((_comm == CommState.Invalid) ? IntrepidStates.INVALID : IntrepidStates.LOST);
                            subStates.Clear();
                            subStates.Add((_comm == CommState.Invalid) ? IntrepidStates.INVALID : IntrepidStates.LOST);
                            _subStates = new System.Collections.BitArray(_subStatesCount);
                            _prevSubStates = null;
                            break;
                        case CommState.Norm:
                                processCommNormalStates(events, subStates);

                            break;

                    }

                    foreach (var intrepidEvent in events)
                    {
                        // ARMED and UNARMED events are dropped when the matching notify setting is
                        // off. Their state names still go into the set-state message.
                        if ((intrepidEvent == IntrepidEvents.ARMED) && (!Settings.Default.NotifySegmentArm))
                        {
                            continue;
                        }
                        if ((intrepidEvent == IntrepidEvents.UNARMED) && (!Settings.Default.NotifySegmentDisarm))
                        {
                            continue;
                        }
                        _owner.SendMessage(intrepidEvent, (intrepidEvent == IntrepidEvents.ARMED || intrepidEvent == IntrepidEvents.UNARMED) ? armDisarmParam0 : string.Empty);
                    }

                    if (subStates.Count != 0)
                    {
                        // All collected state names go out in one message for this object's core
                        // type and id. An empty list sends nothing.
                        _owner.SendCommonMessage(SharpUtils.CoreMessageHelper.GetSetStateMessage(_owner.CoreType, _owner.CoreId, subStates.ToArray()));
                    }

                    // The snapshot is copied rather than shared. Later ChangeSubState calls
                    // therefore cannot alter the baseline.
                    _prevComm = _comm;
                    _prevSubStates = new System.Collections.BitArray(_subStates);
                }
            }

            /// <summary>
            /// Fills events and subStates from the bits that changed since the snapshot. Each
            /// applySubState call pairs a mask with its clear event, set event and state name. The
            /// order of these calls sets the order in which events are sent.
            /// </summary>
            private void processCommNormalStates(List<string> events, List<string> subStates)
            {
                // Unarmed is handled first, with the literal "ARMED" as its clear event. Going
                // from unarmed to armed therefore sends ARMED and no state name.
                applySubState(events, subStates, SubStateMasks.Unarmed, "ARMED", IntrepidEvents.UNARMED, IntrepidStates.UNARMED);

                // A newly disarmed object keeps only its Unarmed bit. The next compare, once
                // armed, then starts from all-clear bits.
                if (subStates.Contains(IntrepidStates.UNARMED))
                {
                    _subStates = new System.Collections.BitArray(_subStatesCount);
                    _subStates.Set((int)SubStateMasks.Unarmed, true);
                }

                // While unarmed, no other mask is examined. This covers both a fresh disarm and
                // one already reported.
                if (IsUnarmed) return;


                applySubState(events, subStates, SubStateMasks.Tamper, IntrepidEvents.TAMPER_NORM,
                    IntrepidEvents.TAMPER_ALARM,
                    IntrepidStates.TAMPER);
                applySubState(events, subStates, SubStateMasks.Service, IntrepidEvents.SERVICE_NORM,
                    IntrepidEvents.SERVICE_ALARM,
                    IntrepidStates.SERVICE);
                applySubState(events, subStates, SubStateMasks.Sensor, IntrepidEvents.SENSOR_NORM,
                    IntrepidEvents.SENSOR_ALARM,
                    IntrepidStates.SENSOR);
                applySubState(events, subStates, SubStateMasks.Trap, IntrepidEvents.TRAP_NORM, IntrepidEvents.TRAP_ALARM,
                    IntrepidStates.TRAP);
                applySubState(events, subStates, SubStateMasks.Path, IntrepidEvents.PATH_NORM, IntrepidEvents.PATH_ALARM,
                    IntrepidStates.PATH);
                applySubState(events, subStates, SubStateMasks.Aux, IntrepidEvents.AUX_NORM, IntrepidEvents.AUX_ALARM,
                    IntrepidStates.AUX);

                // For these two types, Alarm changes only add the ALARM state and never send an
                // event.
                if ((_owner.CoreType == IntrepidObjects.INTREPID3_PM_CS) ||(_owner.CoreType == IntrepidObjects.INTREPID3_MTP_CS))
                {
                    applySubState(events, subStates, SubStateMasks.Alarm, null, null, IntrepidStates.ALARM,
                              string.Empty);
                }
                else
                {
                    // For ROUT8 and ROUT16, a cleared Alarm bit also adds a NORM state. Other
                    // types send only the NORM event.
                    bool isInvert = (_owner.CoreType == IntrepidObjects.INTREPID3_ROUT8 || _owner.CoreType == IntrepidObjects.INTREPID3_ROUT16);
                applySubState(events, subStates, SubStateMasks.Alarm, IntrepidEvents.NORM, IntrepidEvents.ALARM,
                    IntrepidStates.ALARM,
                    isInvert ? IntrepidStates.NORM : string.Empty);
                }
                applySubState(events, subStates, SubStateMasks.Util, IntrepidEvents.UTIL_INACTIVE,
                    IntrepidEvents.UTIL_ACTIVE,
                    IntrepidStates.UTIL);

                // A cable fault is reported with the general ALARM state name and its own
                // CABLE_FAULT and CABLE_NORM events.
                applySubState(events, subStates, SubStateMasks.Cable, IntrepidEvents.CABLE_NORM, IntrepidEvents.CABLE_FAULT, IntrepidStates.ALARM);
                // Masks given null events are state-only. Setting them adds a state name, and
                // clearing them reports nothing.
                applySubState(events, subStates, SubStateMasks.LongAlarm, null, null, IntrepidStates.LONG_ALARM);
                applySubState(events, subStates, SubStateMasks.WasAlarm, null, null, IntrepidStates.WAS_ALARM);

                applySubState(events, subStates, SubStateMasks.ExternalAlarm, null, null,
                   IntrepidStates.EXT_ALARM);

                applySubState(events, subStates, SubStateMasks.FalseAlarm, null, null,
                    IntrepidStates.FALSE_ALARM);

                // Sends a NORM event when the link was not Norm before and nothing else, apart
                // from a lone ARMED, was produced. For example, a link back from LOST with all
                // bits clear reports NORM.
                if (((events.Count == 0) || ((events.Count == 1) && events.Contains(IntrepidEvents.ARMED))) &&
                    (!(_prevComm == CommState.Norm)))
                {
                    events.Add(IntrepidEvents.NORM);
                }

                // Adds a NORM state when nothing else was collected and either the link has just
                // become Norm or every bit has just cleared. Because of the short-circuit,
                // _prevSubStates is inspected only when _prevComm is Norm.
                if ((subStates.Count == 0) &&
                    ((_prevComm != CommState.Norm) || (isNormalSubstate(_subStates) && !isNormalSubstate(_prevSubStates))))
                {
                    subStates.Add(NORM);
                }
            }

            /// <summary>
            /// Lists every mask as "True: Name" or "False: Name", in enum name order.
            /// </summary>
            public List<string> GetSubstates
            {
                get
                {
                    var result = new List<string>();
                    var substateNames = Enum.GetNames(typeof(SubStateMasks)).ToList();
                    for (int i = 0; i < substateNames.Count; i++)
                    {
                        result.Add(string.Format("{0}: {1}", _subStates.Get(i), substateNames[i]));
                    }
                    return result;
                }
            }

            /// <summary>
            /// Casts each bit index back to the enum, which relies on the values running 0..n-1.
            /// </summary>
            public List<SubStateMasks> GetActiveSubstates
            {
                get
                {
                    var result = new List<SubStateMasks>();
                    var substateNames = Enum.GetNames(typeof(SubStateMasks)).ToList();

                    for (int i = 0; i < substateNames.Count; i++)
                    {
                        if (_subStates.Get(i)) result.Add((SubStateMasks) i);
                    }

                    return result;
                }
            }

            /// <summary>
            /// Reads the last snapshot, so one must exist. The constructor, CleanStates and a Lost
            /// or Invalid compare all leave it null.
            /// </summary>
            public List<string> GetPrevSubstates
            {
                get
                {
                    var result = new List<string>();
                    var substateNames = Enum.GetNames(typeof(SubStateMasks)).ToList();
                    for (int i = 0; i < substateNames.Count; i++)
                    {
                        result.Add(string.Format("{0}: {1}", _prevSubStates.Get(i), substateNames[i]));
                    }
                    return result;
                }
            }

            /// <summary>
            /// Returns true when no bit is set. An empty array also counts as normal.
            /// </summary>
            private static bool isNormalSubstate(System.Collections.BitArray substates)
            {
                bool result = true;
                for (int i = 0; i < substates.Count; i++)
                {
                    if (substates[i])
                    {
                        result = false;
                        break;
                    }
                }
                return result;
            }

            /// <summary>
            /// Compares one mask bit with the snapshot and appends to the lists. A newly set bit
            /// adds alarmState and, if it is not null, alarmEvent. A newly cleared bit adds
            /// normState if it is non-empty, plus normalEvent. A null normalEvent means nothing is
            /// reported on clear.
            /// </summary>
            private void applySubState(List<string> events, List<string> subStates, SubStateMasks substate, string normalEvent, string alarmEvent, string alarmState, string normState = "")
            {
                // With no baseline, only set bits are reported, as alarms. Cleared bits produce
                // nothing because there is no earlier value to compare against.
                if (_prevSubStates == null)
                {
                    if (_subStates.Get((int)substate))
                    {
                        if (alarmEvent != null)
                            events.Add(alarmEvent);
                        subStates.Add(alarmState);
                        return;
                    }
                    return;
                }
                // Bits that are unchanged since the snapshot are not reported again.
                if (_subStates.Get((int)substate) == _prevSubStates.Get((int)substate))
                {
                    return;
                }
                // For example, Tamper changing from false to true adds TAMPER to subStates and
                // TAMPER_ALARM to events.
                if (_subStates.Get((int)substate))
                {
                    subStates.Add(alarmState);
                    if (alarmEvent != null)
                        events.Add(alarmEvent);
                    return;
                }
                if (normalEvent != null)
                {
                    if (!string.IsNullOrEmpty(normState))
                        subStates.Add(normState);
                    events.Add(normalEvent);
                }
            }
        }
    }

    /// <summary>
    /// Command names. ARMED and UNARMED reuse the event strings.
    /// </summary>
    abstract internal class IntrepidReacts
    {
        protected IntrepidReacts() { }
        internal const string PROCESS_ALARM = "PROCESS_ALARM";
        internal const string GET_DT = "GET_DT";
        internal const string SET_DT = "SET_DT";
        internal const string REBOOT = "REBOOT";
        internal const string FLUSH = "FLUSH";
        internal const string LIGHT_CONFIG = "LIGHT_CONFIG";
        internal const string STOP_CONFIG = "STOP_CONFIG";

        internal const string ARMED = IntrepidEvents.ARMED;
        internal const string UNARMED = IntrepidEvents.UNARMED;
        internal const string AIM_ALARM = "AIM_ALARM";
        internal const string AIM_NORM = "AIM_NORM";

        internal const string TURN_ON = "ON";
        internal const string TURN_OFF = "OFF";

        internal const string ENABLE_EXT_ALARM_MODE = "ENABLE_EXT_ALARM_MODE";
        internal const string DISABLE_EXT_ALARM_MODE = "DISABLE_EXT_ALARM_MODE";

        internal const string ENABLE_EXT_ALARM = "ENABLE_EXT_ALARM";
        internal const string DISABLE_EXT_ALARM = "DISABLE_EXT_ALARM";
    }
}
