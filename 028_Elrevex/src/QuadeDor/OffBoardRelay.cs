/*
 * Drives an off-board relay with Activate or Deactivate calls and ignores other actions. A status
 * of 1 is reported as ACTIVE and any other value, null included, as SECURE.
 */
using CfgObjects;
using ITV.Misc;
using System.Collections.Generic;

namespace QuadeDor
{
    class OffBoardRelay : DeviceChildGeneric<LNLOffBoardRelay>
    {
        internal OffBoardRelay(Msg prms) : base(prms) { }

        protected override string elrevexTypeName => "Lnl_OffBoardRelay";

        protected override IEnumerable<string> getStatesByStatus(long? status)
            => new System.Collections.Generic.List<string> { status == 1 ? "ACTIVE" : "SECURE" };

        protected override int getDeviceID(LNLOffBoardRelay cfgObject) => cfgObject.DeviceID;

        protected override int getSubDeviceID(LNLOffBoardRelay cfgObject) => 0;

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
        /// A holds the parent panel's ElrevexID, OBR holds the DeviceID from config, and RID holds
        /// this node's ElrevexID.
        /// </summary>
        protected override object getControlPropValueMap() => new { A = GetParent<Panel>().ElrevexID, OBR = ElrevexDeviceID, RID = ElrevexID };
    }
}
