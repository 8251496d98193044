using System;
using ITV.Misc;

namespace QuadeDor
{
    /// <summary>
    /// Zone node, third address stage, below an area.
    /// </summary>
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

        static string getStateByAlarm(ushort alarm)
        {
            switch (alarm)
            {
                case FenvabexEvents.ZONE_FIRE_ALARM:
                    return StringConstants.FIRE_STATE;
                case FenvabexEvents.ZONE_FAULT:
                    return StringConstants.FAULT_STATE;
                case FenvabexEvents.COINCIDENCE:
                    return StringConstants.COINCIDENCE_STATE;
                case FenvabexEvents.ZONE_ISOLATED:
                    return StringConstants.ISOLATED_STATE;
                case FenvabexEvents.ZONE_TEST:
                    return StringConstants.TEST_STATE;
                case FenvabexEvents.CONDITIONED:
                    return StringConstants.CONDITION_STATE;
                case FenvabexEvents.ZONE_ENABLED:
                    return StringConstants.ENABLED_STATE;
                case FenvabexEvents.AUTO_FIRE:
                    return StringConstants.AUTO_FIRE_STATE;
                case FenvabexEvents.PRE_WARNING:
                    return StringConstants.PRE_WARNING_STATE;
                default:
                    return string.Empty;
            }
        }

        internal override void ProcessEvent(DeviceEvent e)
        {
            // 256 (bit 8) marks an action; the action index is taken as log2 of Param3.
            if (e.Param1 == 256)
            {
                sendMessage(String.Format(StringConstants.ACTION, (byte)Math.Log(e.Param3, 2)), string.Empty);
            }
            else
            {
                // Bit index of Param1, e.g. 8 gives 3. Mixed bits round down to the highest set
                // bit.
                byte e_l = (byte)Math.Log(e.Param1, 2);
                // Only fire and conditioned raise fire on the root; every other index, even an
                // unmapped one, raises child fault.
                if (e_l == FenvabexEvents.ZONE_FIRE_ALARM || e_l == FenvabexEvents.CONDITIONED)
                {
                    GetParent<FenvabexRoot>().MakeFire();
                }
                else 
                {
                    GetParent<FenvabexRoot>().MakeChildFault();
                }
                    
                injectStateAndSend(getStateByAlarm(e_l));
                sendMessage(String.Format(StringConstants.EVENT, e_l), string.Empty);
            }
        }
    }
}
