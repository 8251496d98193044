/*
 * Maps an alarm panel's hardware status bitmask to state names and addresses the alarm panel under
 * its parent Panel for Elrevex calls. getStatesByStatus adds one name for each set bit that has an
 * entry in _statesDescrs. It adds LINK_LOST whenever LINK_OK is missing. IsOffline then reads the
 * states that result. The device id is the config ID and the sub-device id is always 0.
 */
using CfgObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor
{
    class AlarmPanel : DeviceChildGeneric<LNLAlarmPanel>
    {
        [Flags]
        private enum AlarmPanelStates : long
        {
            ONLINE_STATUS = 0x1L,
            OPTIONS_MISMATCH_STATUS = 0x2L,
            CABINET_TAMPER = 0x4L,
            POWER_FAIL = 0x8L,
            DOWNLOADING_FIRMWARE = 0x10L
        }

        /// <summary>
        /// Bit 0x10 has no entry here, so it never adds a state name.
        /// </summary>
        private static readonly Dictionary<AlarmPanelStates, string> _statesDescrs = new Dictionary<AlarmPanelStates, string>
        {
            { AlarmPanelStates.ONLINE_STATUS, "LINK_OK" },
            { AlarmPanelStates.OPTIONS_MISMATCH_STATUS, "OPTS_MISMATCH" },
            { AlarmPanelStates.CABINET_TAMPER, "CABINET_TAMPER" },
            { AlarmPanelStates.POWER_FAIL, "POWER_FAIL" }
        };

        internal AlarmPanel(ITV.Misc.Msg prms) : base(prms) { }

        /// <summary>
        /// The node counts as offline when no states are known yet, or when LINK_LOST is among
        /// them.
        /// </summary>
        internal bool IsOffline() => _currentStates == null || _currentStates.Count == 0 || _currentStates.Contains("LINK_LOST");


        #region Generic Methods overriders

        protected override string elrevexTypeName => "LNL_AlarmPanel";
        
        protected override object getControlPropValueMap() => new { A = GetParent<Panel>().ElrevexID, AP = ElrevexDeviceID };

        protected override int getDeviceID(LNLAlarmPanel cfgObject) => cfgObject.ID;

        protected override int getSubDeviceID(LNLAlarmPanel cfgObject) => 0;

        protected override IEnumerable<string> getStatesByStatus(long? status)
        {
            var ret = new List<string>();
            if (status != null)
            {
                AlarmPanelStates statesFlags = (AlarmPanelStates)status.Value;
                ret.AddRange(_statesDescrs.Where(s => statesFlags.HasFlag(s.Key)).Select(p => p.Value));
            }
            // A null status or a cleared online bit both end in LINK_LOST. For example, 0x5 gives
            // LINK_OK and CABINET_TAMPER, while 0x4 gives CABINET_TAMPER and then LINK_LOST.
            if (!ret.Contains("LINK_OK")) ret.Add("LINK_LOST");
            return ret;
        }

        #endregion
    }
}
