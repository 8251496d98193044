/*
 * Tracks a reader input's state names from two sources: a polled status code, and hardware event
 * subtypes that add or remove one state each. The status holds a state code in its low bits plus a
 * separate MASKED bit at 0x100. SECURE stands for the absence of any other state. The type name is
 * fixed at construction, so one class serves several config types T. The ids come from the
 * config's ReaderID and Number.
 */
using CfgObjects;
using ITV.Misc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor
{
    /// <summary>
    /// Reader input whose Elrevex type name is given at construction, so T can vary.
    /// </summary>
    class ReaderInput<T> : DeviceChildGeneric<T> where T : LNLReaderIOCfg
    {
        /// <summary>
        /// Returned by elrevexTypeName. A blank value makes executeMethod throw.
        /// </summary>
        readonly string _elrevexTypeName;

        [Flags]
        private enum ReaderInputStates : long
        {
            /// <summary>
            /// These values are codes, not separate bits. Only MASKED is a true flag, so it is split
            /// off before the code is looked up.
            /// </summary>
            SECURE = 0x0L,
            ACTIVE = 0x1L,
            GND_FLT = 0x2L,
            SHRT_FLT = 0x3L,
            OPEN_FLT = 0x4L,
            GEN_FLT = 0x5L,
            MASKED = 0x100L
        }

        private static readonly Dictionary<ReaderInputStates, string> _statesDescrs = new Dictionary<ReaderInputStates, string> {
            { ReaderInputStates.SECURE, "SECURE" },
            { ReaderInputStates.ACTIVE, "ACTIVE" },
            { ReaderInputStates.GND_FLT, "GND_FLT" },
            { ReaderInputStates.SHRT_FLT, "SHRT_FLT" },
            { ReaderInputStates.OPEN_FLT, "OPEN_FLT" },
            { ReaderInputStates.GEN_FLT, "GEN_FLT" },
            { ReaderInputStates.MASKED, "MASKED" }
        };

        internal ReaderInput(Msg prms, string elrevexTypeName) : base(prms)
        {
            _elrevexTypeName = elrevexTypeName;
        }

        internal override void preProcessEvent(long eventSubType)
        {
            // Edits a copy of the current states. Subtypes not listed below return before anything
            // is sent.
            var currentStates = new HashSet<string>(_currentStates);
            // When OFFLINE is present, the SECURE handling below is skipped, so SECURE is neither
            // added nor removed.
            bool offLine = currentStates.Contains("OFFLINE");
            switch (eventSubType)
            {
                // Subtypes come in add and remove pairs: 2 and 1 for ACTIVE, 4 and 22 for GEN_FLT,
                // 5 and 23 for SHRT_FLT, 6 and 24 for OPEN_FLT, 7 and 25 for GND_FLT, and 208 and
                // 209 for MASKED.
                case 1:
                    currentStates.Remove(_statesDescrs[ReaderInputStates.ACTIVE]);
                    break;
                case 2:
                    currentStates.Add(_statesDescrs[ReaderInputStates.ACTIVE]);
                    break;
                case 4:
                    currentStates.Add(_statesDescrs[ReaderInputStates.GEN_FLT]);
                    break;
                case 22:
                    currentStates.Remove(_statesDescrs[ReaderInputStates.GEN_FLT]);
                    break;
                case 5:
                    currentStates.Add(_statesDescrs[ReaderInputStates.SHRT_FLT]);
                    break;
                case 23:
                    currentStates.Remove(_statesDescrs[ReaderInputStates.SHRT_FLT]);
                    break;
                case 6:
                    currentStates.Add(_statesDescrs[ReaderInputStates.OPEN_FLT]);
                    break;
                case 24:
                    currentStates.Remove(_statesDescrs[ReaderInputStates.OPEN_FLT]);
                    break;
                case 7:
                    currentStates.Add(_statesDescrs[ReaderInputStates.GND_FLT]);
                    break;
                case 25:
                    currentStates.Remove(_statesDescrs[ReaderInputStates.GND_FLT]);
                    break;
                case 208:
                    currentStates.Add(_statesDescrs[ReaderInputStates.MASKED]);
                    break;
                case 209:
                    currentStates.Remove(_statesDescrs[ReaderInputStates.MASKED]);
                    break;
                default:
                    return;
            }
            if (!offLine && currentStates.Count == 0) 
                currentStates.Add(_statesDescrs[ReaderInputStates.SECURE]);
            else
                if (!offLine && currentStates.Count > 1)
                currentStates.Remove(_statesDescrs[ReaderInputStates.SECURE]);
            CompareAndSendNewStates(currentStates.ToList(), "preProcessEvent");
        }

        protected override int getDeviceID(T cfgObject) => cfgObject.ReaderID;

        protected override int getSubDeviceID(T cfgObject) => cfgObject.Number;

        protected override string elrevexTypeName => _elrevexTypeName;

        /// <summary>
        /// Unknown codes fall back to SECURE. The MASKED bit is reported alongside the state code.
        /// </summary>
        protected override IEnumerable<string> getStatesByStatus(long? status)
        {
            var ret = new List<string>();
            // A null status gives only LINK_LOST.
            if (status == null)
                ret.Add("LINK_LOST");
            else
            {
                var st = (ReaderInputStates)status.Value;
                var code = st & ~ReaderInputStates.MASKED;
                bool masked = (st & ReaderInputStates.MASKED) != 0;
                // A masked input whose code is SECURE reports only MASKED. For example, 0x101
                // gives ACTIVE and MASKED, 0x100 gives MASKED, and 0x9 gives SECURE.
                if (!masked || code != ReaderInputStates.SECURE)
                    ret.Add(_statesDescrs.TryGetValue(code, out string desc) ? desc : "SECURE");
                if (masked)
                    ret.Add(_statesDescrs[ReaderInputStates.MASKED]);
            }
            return ret;
        }

        protected override void onMessage(Msg message)
        {
            switch (message.Action)
            {
                // Both the method call and the refresh go onto Root's task list, with the refresh
                // queued right after the call.
                case "MASK":
                    executeMethod("Mask");
                    this.RefreshStates(); //костыль из-за отсутствия события на изменение состояния при ручном размаскировании
                    break;
                case "UNMASK":
                    executeMethod("Unmask");
                    this.RefreshStates(); //костыль из-за отсутствия события на изменение состояния при ручном размаскировании 
                    break;
            }
        }

        /// <summary>
        /// The input is addressed by the parent panel's and parent reader's ElrevexIDs as A and B.
        /// Its own device and sub-device ids are not in this map.
        /// </summary>
        protected override object getControlPropValueMap() => new { A = GetParent<Panel>().ElrevexID, B = GetParent<Reader>().ElrevexID };
    }
}
