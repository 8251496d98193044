/*
 * A loop node of the device tree that owns sensor children. It routes sensor events and
 * non-volatile data replies to the sensor whose number matches, and turns its own loop alarms into
 * a state, a fault on the root and an "E" code message.
 */
using ITV.Misc;
using System;
using System.Diagnostics;
using System.Linq;

namespace QuadeDor
{
    internal class FenvabexLoop : TreeBase
    {
        internal FenvabexLoop(Msg msg, TreeBase parent)
            : base(msg, parent)
        {
            _params = msg;
        }

        /// <summary>
        /// Only sensors are accepted as children, and the returned type is matched against the
        /// first item of each child entry when messages are routed.
        /// </summary>
        protected override bool isMyChildType(string type, out string parentType)
        {
            parentType = string.Empty;
            if (type == "FENVABEX_SENSOR")
                parentType = "FENVABEX_SENSOR";
            else
                return false;
            return true;
        }

        /// <summary>
        /// Stage 2 makes child ids the first three dot-separated parts of a source id, such as
        /// "1.2.5".
        /// </summary>
        protected override int getAddressStage()
        {
            return 2;
        }

        internal bool AreAnySensorDisabled()
        {
            return _childs.Any(c => c.Item3 is FenvabexSensor && (c.Item3 as FenvabexSensor).IsDisabled());
        }

        internal void ProcessSensorNonVolatileData(Packet packet)
        {
            Trace.WriteLine("fenvabex debug: loop 07 anwer");
            // Byte 1 of the reply data carries the sensor number.
            var sensor = _childs.FirstOrDefault(c => c.Item3 is FenvabexSensor && c.Item3.Number == packet.Data[1]);
            if (sensor == null)
            {
                Trace.WriteLine("fenvabex debug: 07 no sensor " + packet.Data[1]);
                return;
            }
            (sensor.Item3 as FenvabexSensor).ProcessNonVolatileStateData(packet);
        }

        private static string getStateByAlarm(byte alarm)
        {
            switch (alarm)
            {
                case 0:
                    return "OVERLOAD_A";
                case 1:
                    return "OVERLOAD_B";
                case 2:
                    return "OPEN_LOOP";
                case 3:
                    return "ISOLATED_P";
                case 4:
                    return "ISOLATED";
                default:
                    return string.Empty;
            }
        }

        internal override void ProcessEvent(DeviceEvent e)
        {
            switch (e.EventType)
            {
                case EventTypes.Sensor:
                    var device = _childs.FirstOrDefault(l => l.Item3 is FenvabexSensor && l.Item3.Number == e.Param3);
                    if (device != null)
                        device.Item3.ProcessEvent(e);
                    break;
                case EventTypes.Loop:
                    // Zero has no set bit, so its logarithm gives no index.
                    if (e.Param3 == 0)
                        break;
                    // Param3 is a bit mask whose base-2 logarithm gives the bit index: 4 gives 2,
                    // the state OPEN_LOOP and the message E002. Indexes above 4 give no state, but
                    // they still raise the fault and send the message.
                    byte alarm = (byte)Math.Log(e.Param3, 2);
                    GetParent<FenvabexRoot>().MakeChildFault();
                    injectStateAndSend(getStateByAlarm(alarm));
                    sendMessage(string.Format("E{0:D3}", alarm), string.Empty);
                    break;
            }
        }
    }
}
