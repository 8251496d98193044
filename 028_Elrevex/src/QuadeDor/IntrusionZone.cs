/*
 * Sends Bypass or UnBypass for an intrusion zone and ignores other actions. A status of 1 is
 * reported as LINK_OK and any other value as LINK_LOST.
 */
using CfgObjects;
using ITV.Misc;

namespace QuadeDor
{
    class IntrusionZone : DeviceChildGeneric<LNLIntrusionZone>
    {
        internal IntrusionZone(Msg prms) : base(prms) { }

        protected override string elrevexTypeName => "Lnl_IntrusionZone";

        protected override System.Collections.Generic.IEnumerable<string> getStatesByStatus(long? status)
            => new System.Collections.Generic.List<string> { status == 1 ? "LINK_OK" : "LINK_LOST" };

        protected override int getDeviceID(LNLIntrusionZone cfgObject) => cfgObject.DeviceID;

        protected override int getSubDeviceID(LNLIntrusionZone cfgObject) => 0;

        protected override void onMessage(Msg message)
        {
            switch (message.Action)
            {
                case "BYPASS":
                    executeMethod("Bypass");
                    break;
                case "UNBYPASS":
                    executeMethod("UnBypass");
                    break;
            }
        }

        /// <summary>
        /// The zone is addressed by the parent panel's ElrevexID as A, the DeviceID read from
        /// config as OBR, and the node's own ElrevexID as RID.
        /// </summary>
        protected override object getControlPropValueMap() => new { A = GetParent<Panel>().ElrevexID, OBR = ElrevexDeviceID, RID = ElrevexID };
    }
}
