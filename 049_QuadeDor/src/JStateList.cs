/*
 * Holds the hardware state list parsed from JSON and turns each device's raw state fields into
 * uppercase keys of the form FIELD_VALUE. GetMultiState folds one snapshot into a single
 * pipe-joined summary that leaves out values treated as normal. GetChangesFrom compares a snapshot
 * with an earlier one and lists a key for each field whose value differs. Both build their keys
 * through addState, so the keys have the form that Utils.GetStateChangeEvent in Program.cs maps to
 * event names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuadeDor
{
    internal class JStateList
    {
        /// <summary>
        /// This is the root object under "HardwaresStat", which is the prefix that
        /// Utils.IsStatelist and Utils.IsState look for.
        /// </summary>
        [JsonProperty(PropertyName = "HardwaresStat")]
        internal JHardwaresStat HardwaresStats { get; set; }

        /// <summary>
        /// The fire fields sit in their own nested object, so a snapshot without that object has
        /// FireStat null and both fire checks are skipped.
        /// </summary>
        internal class FireStatStruct
        {
            [JsonProperty(PropertyName = "FireUnlock")]
            internal string FireUnlock { get; set; }
            [JsonProperty(PropertyName = "FireZone")]
            internal string FireZone { get; set; }
        }

        /// <summary>
        /// Each field holds the raw string from JSON and is null when absent. The comparisons below
        /// are ordinal and case-sensitive, while the keys they produce are uppercased.
        /// </summary>
        internal class JHardwareStat
        {
            [JsonProperty(PropertyName = "AC", Required = Required.Default)]
            internal string AC { get; set; }
            [JsonProperty(PropertyName = "DC", Required = Required.Default)]
            internal string DC { get; set; }
            [JsonProperty(PropertyName = "Tamper", Required = Required.Default)]
            internal string Tamper { get; set; }
            [JsonProperty(PropertyName = "Connect", Required = Required.Default)]
            internal string Connect { get; set; }
            [JsonProperty(PropertyName = "Mode", Required = Required.Default)]
            internal string Mode { get; set; }
            [JsonProperty(PropertyName = "TambourMode", Required = Required.Default)]
            internal string TambourMode { get; set; }
            [JsonProperty(PropertyName = "Busy", Required = Required.Default)]
            internal string Busy { get; set; }
            [JsonProperty(PropertyName = "Alarm", Required = Required.Default)]
            internal string Alarm { get; set; }
            [JsonProperty(PropertyName = "Door", Required = Required.Default)]
            internal string Door { get; set; }
            [JsonProperty(PropertyName = "OnGuard", Required = Required.Default)]
            internal string OnGuard { get; set; }
            [JsonProperty(PropertyName = "State", Required = Required.Default)]
            internal string State { get; set; }
            [JsonProperty(PropertyName = "ReaderMode", Required = Required.Default)]
            internal string ReaderMode { get; set; }
            [JsonProperty(PropertyName = "LiftMode", Required = Required.Default)]
            internal string LiftMode { get; set; }
            [JsonProperty(PropertyName = "Activated", Required = Required.Default)]
            internal string Activated { get; set; }
            [JsonProperty(PropertyName = "FireStat", Required = Required.Default)]
            internal FireStatStruct FireStat { get; set; }

            /// <summary>
            /// Appends stateName+state in upper case, adding a "|" separator only when multistate
            /// already holds text; a null multistate counts as empty, so callers can start from
            /// null. A null state leaves multistate unchanged, but an empty one still appends the
            /// bare prefix. Example: "CONNECT_OFFLINE" plus Door_ and Forced gives
            /// "CONNECT_OFFLINE|DOOR_FORCED".
            /// </summary>
            private void addState(ref string multistate, string stateName, string state)
            {
                if (state == null) return;
                multistate = multistate + (string.IsNullOrEmpty(multistate) ? string.Empty : "|") + (stateName + state).ToUpper();
            }

            /// <summary>
            /// Fields are checked in a fixed order, and the order matters: FireZone, TambourMode,
            /// Door, State and LiftMode add their normal value only when nothing was added before
            /// them, so a device with all-normal values still reports one representative key.
            /// Example: TambourMode Duty and Door Closed, with everything else normal or null, give
            /// "TAMBOURMODE_DUTY". Door is dropped because the summary is no longer empty.
            /// </summary>
            internal string GetMultiState()
            {
                var multiState = string.Empty;
                if (!string.IsNullOrEmpty(AC) && AC != @"Norm") addState(ref multiState, "AC_", AC);
                if (!string.IsNullOrEmpty(DC) && DC != @"Norm") addState(ref multiState, "DC_", DC);
                if (!string.IsNullOrEmpty(Tamper) && Tamper != @"Norm") addState(ref multiState, "Tamper_", Tamper);
                if (!string.IsNullOrEmpty(Connect) && Connect != @"Online") addState(ref multiState, "Connect_", Connect);
                if (!string.IsNullOrEmpty(Mode) && Mode != @"Work") addState(ref multiState, "Mode_", Mode);
                if (FireStat != null)
                {
                    if (!string.IsNullOrEmpty(FireStat.FireUnlock) && FireStat.FireUnlock != @"False")
                        addState(ref multiState, "FireUnlock_", FireStat.FireUnlock);
                    if (!string.IsNullOrEmpty(FireStat.FireZone) &&
                        (FireStat.FireZone != @"Norm" || string.IsNullOrEmpty(multiState)))
                        addState(ref multiState, "FireZone_", FireStat.FireZone);
                }
                if (!string.IsNullOrEmpty(Alarm) && Alarm != @"False") addState(ref multiState, "Alarm_", Alarm);
                // Busy is shown only while nothing checked above it has been added; fields checked
                // later can still be added after it.
                if (!string.IsNullOrEmpty(Busy) && Busy != @"False" && string.IsNullOrEmpty(multiState))
                    addState(ref multiState, "Busy_", Busy);
                if (!string.IsNullOrEmpty(TambourMode) && (TambourMode != @"Duty" || string.IsNullOrEmpty(multiState)))
                    addState(ref multiState, "TambourMode_", TambourMode);
                if (!string.IsNullOrEmpty(Door) && (Door != @"Closed" || string.IsNullOrEmpty(multiState)))
                    addState(ref multiState, "Door_", Door);
                // OnGuard True is the only value skipped here, and unlike several other fields it
                // has no fallback when the summary is still empty.
                if (!string.IsNullOrEmpty(OnGuard) && OnGuard != @"True") addState(ref multiState, "OnGuard_", OnGuard);
                if (!string.IsNullOrEmpty(State) && (State != @"Norm" || string.IsNullOrEmpty(multiState)))
                    addState(ref multiState, "State_", State);
                // ReaderMode and Activated have no normal value, so any non-null value is always
                // appended.
                addState(ref multiState, "ReaderMode_", ReaderMode);
                if (!string.IsNullOrEmpty(LiftMode) && (LiftMode != @"Duty" || string.IsNullOrEmpty(multiState)))
                    addState(ref multiState, "LiftMode_", LiftMode);
                addState(ref multiState, "Activated_", Activated);
                // This is reached only when every field was null, empty or normal without a
                // fallback, for example Connect Online with everything else null.
                if (string.IsNullOrEmpty(multiState)) multiState = "STATE_UNKNOWN";
                return multiState;
            }

            /// <summary>
            /// A null previousState is treated as a first snapshot, so every non-empty field is
            /// reported. A field that became null or empty is not reported, because each check
            /// requires the current value to be non-empty. Example: previous Door Closed and
            /// current Door Forced give ["DOOR_FORCED"], which GetStateChangeEvent maps to
            /// DOOR_FORCED_ALARM.
            /// </summary>
            internal List<string> GetChangesFrom(JHardwareStat previousState)
            {
                var changedStates = new List<string>();
                if (!string.IsNullOrEmpty(AC) && (previousState == null || previousState.AC != AC))
                {
                    string key = null;
                    addState(ref key, "AC_", AC);
                    changedStates.Add(key);
                }
                if (!string.IsNullOrEmpty(DC) && (previousState == null || previousState.DC != DC))
                {
                    string key = null;
                    addState(ref key, "DC_", DC);
                    changedStates.Add(key);
                }
                if (!string.IsNullOrEmpty(Tamper) && (previousState == null || previousState.Tamper != Tamper))
                {
                    string key = null;
                    addState(ref key, "Tamper_", Tamper);
                    changedStates.Add(key);
                }
                if (!string.IsNullOrEmpty(Connect) && (previousState == null || previousState.Connect != Connect))
                {
                    string key = null;
                    addState(ref key, "Connect_", Connect);
                    changedStates.Add(key);
                }
                if (!string.IsNullOrEmpty(Mode) && (previousState == null || previousState.Mode != Mode))
                {
                    string key = null;
                    addState(ref key, "Mode_", Mode);
                    changedStates.Add(key);
                }
                // A null FireUnlock or FireZone that differs from before leaves the key null, and that
                // null is not added to the list.
                if (FireStat != null)
                {
                    // Each fire field is compared with the same field of the previous FireStat,
                    // and a missing previous FireStat reports both current values. Unlike the
                    // other fields, an empty string is not filtered here, because only addState's
                    // null check applies.
                    if (previousState == null || previousState.FireStat == null || previousState.FireStat.FireUnlock != FireStat.FireUnlock)
                    {
                        string firestate = null;
                        addState(ref firestate, "FireUnlock_", FireStat.FireUnlock);
                        if (firestate != null) changedStates.Add(firestate);
                    }
                    if (previousState == null || previousState.FireStat == null || previousState.FireStat.FireZone != FireStat.FireZone)
                    {
                        string firestate = null;
                        addState(ref firestate, "FireZone_", FireStat.FireZone);
                        if (firestate != null) changedStates.Add(firestate);
                    }
                }
                if (!string.IsNullOrEmpty(Alarm) && (previousState == null || previousState.Alarm != Alarm))
                {
                    string key = null;
                    addState(ref key, "Alarm_", Alarm);
                    changedStates.Add(key);
                }
                if (!string.IsNullOrEmpty(Busy) && (previousState == null || previousState.Busy != Busy))
                {
                    string key = null;
                    addState(ref key, "Busy_", Busy);
                    changedStates.Add(key);
                }
                if (!string.IsNullOrEmpty(TambourMode) && (previousState == null || previousState.TambourMode != TambourMode))
                {
                    string key = null;
                    addState(ref key, "TambourMode_", TambourMode);
                    changedStates.Add(key);
                }
                if (!string.IsNullOrEmpty(Door) && (previousState == null || previousState.Door != Door))
                {
                    string key = null;
                    addState(ref key, "Door_", Door);
                    changedStates.Add(key);
                }
                if (!string.IsNullOrEmpty(OnGuard) && (previousState == null || previousState.OnGuard != OnGuard))
                {
                    string key = null;
                    addState(ref key, "OnGuard_", OnGuard);
                    changedStates.Add(key);
                }
                if (!string.IsNullOrEmpty(State) && (previousState == null || previousState.State != State))
                {
                    string key = null;
                    addState(ref key, "State_", State);
                    changedStates.Add(key);
                }
                if (!string.IsNullOrEmpty(ReaderMode) && (previousState == null || previousState.ReaderMode != ReaderMode))
                {
                    string key = null;
                    addState(ref key, "ReaderMode_", ReaderMode);
                    changedStates.Add(key);
                }
                if (!string.IsNullOrEmpty(LiftMode) && (previousState == null || previousState.LiftMode != LiftMode))
                {
                    string key = null;
                    addState(ref key, "LiftMode_", LiftMode);
                    changedStates.Add(key);
                }
                if (!string.IsNullOrEmpty(Activated) && (previousState == null || previousState.Activated != Activated))
                {
                    string key = null;
                    addState(ref key, "Activated_", Activated);
                    changedStates.Add(key);
                }
                return changedStates;
            }
        }

        /// <summary>
        /// Represents one device entry. LID and Name identify the device in the list, and the
        /// constructor gives it an empty JHardwareStat, so a new instance has a non-null
        /// HardwareStat until something replaces it.
        /// </summary>
        internal class JHardware
        {
            [JsonProperty(PropertyName = "LID")]
            internal string LID { get; set; }
            [JsonProperty(PropertyName = "Name")]
            internal string Name { get; set; }
            [JsonProperty(PropertyName = "HardwareStat", Required = Required.Default)]
            internal JHardwareStat HardwareStat { get; set; }

            internal JHardware()
            {
                HardwareStat = new JHardwareStat();
            }
        }

        /// <summary>
        /// Container is filled from the JSON "Hardware" array and stays null when that array is
        /// absent, because the class never initializes it.
        /// </summary>
        [JsonObject("Hardware")]
        internal class JHardwaresStat
        {
            [JsonProperty("Hardware")]
            internal List<JHardware> Container { get; private set; }
        }
    }
}
