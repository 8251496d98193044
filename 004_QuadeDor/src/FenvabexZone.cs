/*
 * Tree node for a zone. It turns a zone event into a state and a message. Param1 = 256 is handled
 * as an action numbered log2(Param3); otherwise log2 of Param1 gives an alarm code. Fire and
 * conditioned codes put the root into Fire; any other code puts it into ChildFault.
 */
using System;
using ITV.Misc;

namespace QuadeDor
{
    class FenvabexZone : TreeBase
    {
        internal FenvabexZone(Msg msg, TreeBase parent)
            : base(msg, parent)
        {
            _params = msg;
        }

        protected override int getAddressStage()
        {
            return 3;
        }

        /// <summary>
        /// Covers the same codes as the area's mapping plus test, auto-fire and pre-warning; any
        /// other code maps to an empty string.
        /// </summary>
        static string getStateByAlarm(ushort alarm)
        {
            switch (alarm)
            {
                case FenvabexEvents.ZONE_FIRE_ALARM:
                    return FenvabexStates.Fire;
                case FenvabexEvents.ZONE_FAULT:
                    return FenvabexStates.Fault;
                case FenvabexEvents.COINCIDENCE:
                    return FenvabexStates.Coincidence;
                case FenvabexEvents.ZONE_ISOLATED:
                    return FenvabexStates.Isolated;
                case FenvabexEvents.ZONE_TEST:
                    return FenvabexStates.Test;
                case FenvabexEvents.CONDITIONED:
                    return FenvabexStates.Condition;
                case FenvabexEvents.ZONE_ENABLED:
                    return FenvabexStates.Enabled;
                case FenvabexEvents.AUTO_FIRE:
                    return FenvabexStates.AutoFire;
                case FenvabexEvents.PRE_WARNING:
                    return FenvabexStates.PreWarning;
                default:
                    return string.Empty;
            }
        }

        internal override void ProcessEvent(DeviceEvent e)
        {
            // A zone tests for 256 at this point, while an area tests for 64; Param3 = 2 gives
            // action 1.
            if (e.Param1 == 256)
            {
                sendMessage(String.Format(FenvabexEvents.ACTION, (byte)Math.Log(e.Param3, 2)), string.Empty);
            }
            else
            {
                // Zero is skipped because log2(0) is negative infinity, which has no meaningful
                // byte value.
                if (e.Param1 == 0)
                    return;
                // The log is cut to a whole number: Param1 = 1 gives 0, and Param1 = 6 gives 2.
                byte alarm = (byte)Math.Log(e.Param1, 2);
                if (alarm == FenvabexEvents.ZONE_FIRE_ALARM || alarm == FenvabexEvents.CONDITIONED)
                {
                    GetParent<FenvabexRoot>().MakeFire();
                }
                else 
                {
                    GetParent<FenvabexRoot>().MakeChildFault();
                }
                    
                injectStateAndSend(getStateByAlarm(alarm));
                sendMessage(String.Format(FenvabexEvents.EVENT, alarm), string.Empty);
            }
        }
    }
}
