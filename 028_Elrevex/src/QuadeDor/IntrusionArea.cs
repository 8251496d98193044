/*
 * Turns intrusion area actions into Disarm, SilenceAlarms or Arm calls. A status of 1 is reported
 * as LINK_OK and any other value, null included, as LINK_LOST. The device id comes from the config
 * AreaNumber.
 */
using CfgObjects;
using ITV.Misc;

namespace QuadeDor
{
    class IntrusionArea : DeviceChildGeneric<LNLIntrusionArea>
    {
        internal IntrusionArea(Msg prms) : base(prms) { }

        protected override string elrevexTypeName => "Lnl_IntrusionArea";

        protected override System.Collections.Generic.IEnumerable<string> getStatesByStatus(long? status)
            => new System.Collections.Generic.List<string> { status == 1 ? "LINK_OK" : "LINK_LOST" };

        protected override int getDeviceID(LNLIntrusionArea cfgObject) => cfgObject.AreaNumber;

        protected override int getSubDeviceID(LNLIntrusionArea cfgObject) => 0;

        protected override void onMessage(Msg message)
        {
            // armMode starts at 0 so that it is assigned on every path. It is read only when
            // isArmCommand is true.
            int armMode = 0;
            bool isArmCommand;
            switch (message.Action)
            {
                case "DISARM":
                    executeMethod("Disarm");
                    return;
                case "SILENCE":
                    executeMethod("SilenceAlarms");
                    return;
                default:
                    //код ARM_8 на стороне Elrevex означает "Перемещение в другую зону" - его не эмулируем
                    isArmCommand = message.Action.StartsWith("ARM_") 
                            && int.TryParse(message.Action.Substring("ARM_".Length), out armMode) 
                            && armMode >= 1 
                            && armMode <= 12 
                            && armMode != 8;
                    break;
            }
            // Only an accepted ARM_ action reaches the call. For example, ARM_3 sends Arm with
            // ArmMode 3, while ARM_0, ARM_13, ARM_x or ARM_8 send nothing.
            if(isArmCommand)
                executeMethod("Arm", new { ArmMode = armMode });
        }

        /// <summary>
        /// Addresses the area by ElrevexID, not by the AreaNumber read from config.
        /// </summary>
        protected override object getControlPropValueMap() => new { A = GetParent<Panel>().ElrevexID, AP = ElrevexID };
    }
}
