/*
 * A sensor node that maps bit-mask device events to states, to fire or fault on the root, and to
 * "E" code messages. It also handles operator enable and disable commands. onMessage asks the root
 * for a read of the sensor's non-volatile data. The reply comes back through the parent loop to
 * ProcessNonVolatileStateData, which writes it back with the enable bit changed.
 */
using ITV.Misc;
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeDor.fenvabex_run.Properties;

namespace QuadeDor
{
    internal class FenvabexSensor : TreeBase
    {
        /// <summary>
        /// Null until an enable or disable command arrives, then true or false. It stays set
        /// afterwards, so every later non-volatile data reply is patched the same way.
        /// </summary>
        private bool? _enableDisableRequested;

        internal FenvabexSensor(Msg msg, TreeBase parent)
            : base(msg, parent)
        {
            _params = msg;
            _enableDisableRequested = null;
        }

        protected override int getAddressStage()
        {
            return 3;
        }

        protected override void onInit(Msg message)
        {
            // Each sensor init triggers the root's disable/enable handling.
            GetParent<FenvabexRoot>().MakeChildDisableEnable();
            base.onInit(message);
        }

        private static string getStateByAlarm(ushort alarm)
        {
            switch (alarm)
            {
                case 0:
                    return "FIRE";
                case 1:
                    return "OFFLINE";
                case 2:
                    return "FAULT";
                case 3:
                    return "DISABLED";
                case 4:
                    return "WRONG_TYPE";
                case 5:
                    return "DOUBLE_ADDR";
                case 6:
                    return "PRE_CONDITION";
                case 7:
                    return "MAINTENANCE";
                case 8:
                    return "NO_TYPE";
                case 9:
                    return "ENABLED";
                case 10:
                    return "TWO_SET";
                case 11:
                    return "7_SEGMENT";
                case 12:
                    return "LED";
                case 13:
                    return "7_SEGMENT_C";
                case 14:
                    return "FLAG";
                case 15:
                    return "ALARM_PENDING";
                default:
                    return string.Empty;
            }
        }        

        protected override void onMessage(Msg message)
        {
            string info = string.Empty;
            bool needUpdateRequested = false;
            switch (message.Action)
            {
                case "SENSOR_ENABLE":                    
                    _enableDisableRequested = true;
                    needUpdateRequested = true;
                    info = Resources.OpEchoSensEn;
                    break;
                case "SENSOR_DISABLE":
                    _enableDisableRequested = false;
                    needUpdateRequested = true;
                    info = Resources.OpEchoSensDis;
                    break;
            }
            // Other actions leave info empty, and notifyCmdDoneWithOp sends nothing for an empty
            // text.
            notifyCmdDoneWithOp(message, info);
            // The read request carries the loop number and this sensor's number; its reply reaches
            // ProcessNonVolatileStateData through the loop.
            if (needUpdateRequested)
                GetParent<FenvabexRoot>().AddReact((byte)CommandTypes.CMD_READ_SEN_VAL, true, new byte[] { (byte)GetParent<FenvabexLoop>().Number, (byte)_params.GetParamAsInt32("number") });
        }

        internal void ProcessNonVolatileStateData(Packet packet)
        {
            // Replies are ignored when there is no pending command, no data, or fewer than 10 data
            // bytes.
            if (!_enableDisableRequested.HasValue || !packet.HasData || packet.Data.Count < 10) return;
            // This is the packet's own list, so the packet data is changed in place.
            List<byte> appendedResponse = packet.Data;
            if (_enableDisableRequested.Value)
            {
                // Bit 0 of byte 2 is set for enable and cleared for disable; for example, 0x34
                // becomes 0x35 on enable and stays 0x34 on disable.
                appendedResponse[0x02] |= 0x01;
            }
            else
            {
                appendedResponse[0x02] &= 0xfe;
            }
            GetParent<FenvabexRoot>().AddReact((byte)CommandTypes.CMD_READ_SEN_VAL, false, appendedResponse.ToArray());
        }

        internal bool IsDisabled()
        {
            return _currentStates.Contains("DISABLED");
        }

        internal override void ProcessEvent(DeviceEvent e)
        {
            if (e.Param1 == 0)
                return;
            // Param1 is a bit mask turned into a bit index: 1 gives 0 (FIRE) and 4 gives 2
            // (FAULT).
            byte alarm = (byte)Math.Log(e.Param1, 2);
            // FIRE and PRE_CONDITION raise fire, DISABLED and ENABLED raise nothing, and every
            // other index, including ones with no state name, raises a fault.
            if (alarm == 0 || alarm == 6)
                GetParent<FenvabexRoot>().MakeFire();
            else if (alarm != 3 && alarm != 9)
                GetParent<FenvabexRoot>().MakeChildFault();
            string state = getStateByAlarm(alarm);
            // ENABLED and DISABLED exclude each other, so the opposite one is dropped before the
            // new one is added, with no separate state send.
            if (state == "ENABLED")
                _currentStates.Remove("DISABLED");
            else if (state == "DISABLED")
                _currentStates.Remove("ENABLED");
            injectStateAndSend(getStateByAlarm(alarm));
            if (alarm == 3 || alarm == 9)
                GetParent<FenvabexRoot>().MakeChildDisableEnable();
            sendMessage(string.Format("E{0:D3}", alarm), string.Empty);
        }
    }
}
