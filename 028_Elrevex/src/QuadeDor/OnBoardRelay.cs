/*
 * Switches an on-board relay through Activate and Deactivate calls and ignores other actions. A
 * status of 1 maps to ACTIVE and anything else, null included, maps to SECURE.
 */
using CfgObjects;
using ITV.Misc;
using System.Collections.Generic;

namespace QuadeDor
{
    class OnBoardRelay : DeviceChildGeneric<LNLOnBoardRelay>
    {
        internal OnBoardRelay(Msg prms) : base(prms) { }

        protected override string elrevexTypeName => "Lnl_OnBoardRelay";

        protected override IEnumerable<string> getStatesByStatus(long? status) 
            => new System.Collections.Generic.List<string> { status == 1 ? "ACTIVE" : "SECURE" };

        protected override int getDeviceID(LNLOnBoardRelay cfgObject) => cfgObject.DeviceID;

        protected override int getSubDeviceID(LNLOnBoardRelay cfgObject) => 0;

        protected override void onMessage(Msg message)
        {
            switch (message.Action)
            {
                case "ACTIVATE":
                    executeMethod("Activate");
                    break;
                case "DEACTIVATE":
                    executeMethod("Deactivate");
                    break;
            }
        }

        /// <summary>
        /// The relay is located by three values: the parent panel's ElrevexID as A, the configured
        /// DeviceID as OBR, and its own ElrevexID as RID.
        /// </summary>
        protected override object getControlPropValueMap() => new { A = GetParent<Panel>().ElrevexID, OBR = ElrevexDeviceID, RID = ElrevexID };

    }
}
