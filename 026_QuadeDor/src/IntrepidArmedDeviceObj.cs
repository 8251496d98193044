/*
 * Adds arming and alarm tracking on top of a polled device. Each non-null poll marks communication
 * normal. While armed, a change in the subclass's alarm test sets the Alarm substate on the first
 * rising edge, and sends ALARM or NORM messages after that. PROCESS_ALARM, ARMED and UNARMED from
 * the core reset or adjust this tracking, and going offline clears it. The two volatile flags are
 * shared between the poll path, message handling and the comm-state event handler.
 */
using ITV.Misc;
using SharpUtils;
using System;

namespace QuadeDor
{
    abstract class IntrepidArmedDeviceObj : IntrepidDeviceObj
    {
        /// <summary>
        /// When false, a rising edge sets the Alarm substate; when true, it sends ALARM instead.
        /// Cleared by alarm processing, by disarming and by going offline.
        /// </summary>
        private volatile bool shouldRaiseAlarmEvent;
        /// <summary>
        /// Last result of IsAlarmPacket, so that only changes lead to any action.
        /// </summary>
        private volatile bool isAlarmState;

        protected abstract bool IsAlarmPacket(IntrepidPacket pollPacket);

        internal IntrepidArmedDeviceObj(Msg message)
            : base(message)
        {
            // Subscribed at construction so that every drop offline resets both flags.
            MultiState.CommStateChanged += onCommStateChanged;
        }

        protected override void onMessage(Msg message)
        {
            // While offline every message is dropped, including actions that would otherwise reach
            // the base handler.
            if (!MultiState.IsOnline)
            {
                return;
            }

            switch (message.Action)
            {
                case "PROCESS_ALARM":
                    processAlarmReact(message);
                    break;
                case "ARMED":
                case "UNARMED":
                    // param0 from the request is passed on with the Unarmed state update.
                    processUnarmedReact(message.Action == "UNARMED", message.GetParam("param0"));
                    break;
                default:
                    base.onMessage(message);
                    break;
            }
        }

        protected override void processPollEvent(IntrepidPacket pollPacket)
        {
            if (pollPacket == null)
            {
                return;
            }

            MultiState.ChangeCommState(CommState.Norm);
            MultiState.ComparePrevAndProcessToCore();

            // While unarmed the alarm bits are not read, and isAlarmState keeps its last value.
            if (MultiState.IsUnarmed)
            {
                return;
            }

            var boolTemp = IsAlarmPacket(pollPacket);
            if (isAlarmState == boolTemp)
            {
                return;
            }
            isAlarmState = boolTemp;

            // Example: armed, flags false, and a poll with the alarm bit set gives false to true,
            // so the Alarm substate is set and the raise flag becomes true; a later clear sends
            // NORM, and the next rise sends ALARM.
            if (boolTemp)
            {
                if (shouldRaiseAlarmEvent)
                {
                    sendMessage("ALARM");
                }
                else
                {
                    MultiState.ChangeCommState(CommState.Norm);
                    MultiState.ChangeSubState(SubStateMasks.Alarm, true);
                    MultiState.ComparePrevAndProcessToCore();
                    shouldRaiseAlarmEvent = true;
                }
            }
            else
            {
                sendMessage("NORM");
                shouldRaiseAlarmEvent = true;
            }
        }

        private void processAlarmReact(Msg msg)
        {
            // Asks the core to delete this object's alarms, forwarding the request's param0. It
            // then clears Alarm and both flags, so the next rising edge goes through the substate
            // path again.
            var delMessage = new Msg(CoreType, CoreId, "DEL_ALL_AP");
            delMessage.SetParamInt("all_params_to_map", 1);
            delMessage.SetParam("param0", msg.GetParam("param0"));
            TreeBase.SendMessage(delMessage);
            MultiState.ChangeSubState(SubStateMasks.Alarm, false);
            MultiState.ComparePrevAndProcessToCore();
            shouldRaiseAlarmEvent = false;
            isAlarmState = false;
        }

        private void processUnarmedReact(bool isUnarmed, string param0)
        {
            // Only disarming clears the flags; arming leaves them as they are.
            if (isUnarmed)
            {
                isAlarmState = false;
                shouldRaiseAlarmEvent = false;
            }

            MultiState.ChangeSubState(SubStateMasks.Unarmed, isUnarmed);
            MultiState.ComparePrevAndProcessToCore(param0);
        }

        void onCommStateChanged(object sender, EventArgs eventArgs)
        {
            // Flags are reset only when the change leaves the object offline.
            if (MultiState.IsOnline)
            {
                return;
            }

            isAlarmState = false;
            shouldRaiseAlarmEvent = false;
        }
    }
}
