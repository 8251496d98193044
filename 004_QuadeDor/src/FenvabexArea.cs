/*
 * Tree node for an area. It handles Area events itself and passes Zone events to the child zone
 * whose Number equals Param2. For an area event, the base-2 log of Param1 gives an event code,
 * which is mapped to a state and sent. Fire and conditioned codes put the root into Fire; any
 * other code puts it into ChildFault.
 */
using System;
using System.Linq;
using ITV.Misc;

namespace QuadeDor
{
    class FenvabexArea : TreeBase
    {
        internal FenvabexArea(Msg msg, TreeBase parent)
            : base(msg, parent)
        {
            _params = msg;
        }

        /// <summary>
        /// Codes not listed map to an empty string.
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
                case FenvabexEvents.CONDITIONED:
                    return FenvabexStates.Condition;
                case FenvabexEvents.ZONE_ENABLED:
                    return FenvabexStates.Enabled;
                default:
                    return string.Empty;
            }
        }

        internal override void ProcessEvent(DeviceEvent e)
        {
            switch (e.EventType)
            {
                case EventTypes.Area:
                    switch (e.Param1)
                    {
                        // Param1 = 64 is sent as an action whose number is log2(Param3) cut to a
                        // byte; for example, Param3 = 2 gives action 1.
                        case 64:
                            sendMessage(String.Format(FenvabexEvents.ACTION, (byte)Math.Log(e.Param3, 2)), string.Empty);
                            break;
                        default:
                            // Zero is skipped because Math.Log(0, 2) is negative infinity, which
                            // has no meaningful byte value.
                            if (e.Param1 == 0)
                                break;
                            // The fractional part of the log is dropped, so with several bits set
                            // roughly the highest one counts: Param1 = 6 gives log2 ≈ 2.58, which
                            // becomes 2.
                            byte areaEvent = (byte)Math.Log(e.Param1, 2);
                            if (areaEvent == FenvabexEvents.ZONE_FIRE_ALARM || areaEvent == FenvabexEvents.CONDITIONED)
                            {
                                GetParent<FenvabexRoot>().MakeFire();
                            }
                            else
                            {
                                GetParent<FenvabexRoot>().MakeChildFault();
                            }
                            injectStateAndSend(getStateByAlarm(areaEvent));
                            sendMessage(String.Format(FenvabexEvents.EVENT, areaEvent), string.Empty);
                            break;
                    }
                    break;
                case EventTypes.Zone:
                    // Only direct children are searched; an event for an unknown zone number is
                    // dropped.
                    var tuple = _childs.FirstOrDefault(l => l.Item3 is FenvabexZone && l.Item3.Number == e.Param2);
                    if (tuple != null)
                    {
                        tuple.Item3.ProcessEvent(e);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Only Zone children are accepted, with parent type Zone.
        /// </summary>
        protected override bool isMyChildType(string type, out string parentType)
        {
            parentType = string.Empty;
            switch (type)
            {
                case FenvabexDevices.Zone:
                    parentType = FenvabexDevices.Zone;
                    break;
                default:
                    return false;
            }
            return true;
        }

        protected override int getAddressStage()
        {
            return 2;
        }
    }
}
