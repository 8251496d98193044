/*
 * Mirrors one native action record as a managed object and converts it in both directions. The
 * constructor builds one sub-object per payload kind, and the getters hand out those same
 * instances, so callers edit payloads in place. FromBS2Action and ToBS2Action copy the device ID,
 * type, stop flag and delay, then use the type to pick the one payload to copy. Every other
 * payload object, or native payload member, is left as it was. Both conversions write into a
 * target the caller already owns and allocate nothing.
 */
using System;

namespace BS2Net
{
    public class BS2NetAction
    {
        private UInt32 m_deviceId;
        private BS2NetActionType m_type;
        private BS2NetStopFlag m_stopFlag;
        private ushort m_delay;

        /// <summary>
        /// Payload holders for each action kind. All of them exist at once, but only the one
        /// selected by m_type takes part in a conversion.
        /// </summary>
        private BS2NetRelayAction m_relay;
        private BS2NetOutputPortAction m_outputPort;
        private BS2NetDisplayAction m_display;
        private BS2NetSoundAction m_sound;
        private BS2NetLedAction m_led;
        private BS2NetBuzzerAction m_buzzer;
        private BS2NetLiftAction m_lift;

        /// <summary>
        /// Starts with type None and zeroed header fields. Every payload object is created here and
        /// never replaced, which keeps the references returned by the getters stable for the life
        /// of the action.
        /// </summary>
        public BS2NetAction()
        {
            m_deviceId = 0;
            m_type = BS2NetActionType.None;
            m_stopFlag = BS2NetStopFlag.None;
            m_delay = 0;
            m_relay = new BS2NetRelayAction();
            m_outputPort = new BS2NetOutputPortAction();
            m_display = new BS2NetDisplayAction();
            m_sound = new BS2NetSoundAction();
            m_led = new BS2NetLedAction();
            m_buzzer = new BS2NetBuzzerAction();
            m_lift = new BS2NetLiftAction();
        }

        /// <summary>
        /// Fills an existing action from a native record, reading only the payload named by the
        /// type byte. For example, a Relay action updates Relay and leaves OutputPort, Sound and
        /// the rest holding whatever they held before. A type byte that matches none of the cases,
        /// including None, copies only the four header fields.
        /// </summary>
        unsafe internal static void FromBS2Action(BS2Action* source, BS2NetAction result)
        {
            result.m_deviceId = (UInt32)(source->deviceID);
            result.m_type = (BS2NetActionType)source->type;
            result.m_stopFlag = (BS2NetStopFlag)source->stopFlag;
            result.m_delay = source->delay;
            switch (source->type)
            {
                case (byte)BS2NetActionType.Relay:
                    {
                        BS2NetRelayAction.FromBS2RelayAction(&source->action.relay, result.m_relay);
                        break;
                    }
                case (byte)BS2NetActionType.OutputPort:
                    {
                        BS2NetOutputPortAction.FromBS2OutputPortAction(&source->action.output, result.m_outputPort);
                        break;
                    }
                case (byte)BS2NetActionType.Sound:
                    {
                        BS2NetSoundAction.FromBS2SoundAction(&source->action.sound, result.m_sound);
                        break;
                    }
                case (byte)BS2NetActionType.Display:
                    {
                        BS2NetDisplayAction.FromBS2DisplayAction(&source->action.display, result.m_display);
                        break;
                    }
                case (byte)BS2NetActionType.Buzzer:
                    {
                        BS2NetBuzzerAction.FromBS2BuzzerAction(&source->action.buzzer, result.m_buzzer);
                        break;
                    }
                case (byte)BS2NetActionType.Led:
                    {
                        BS2NetLedAction.FromBS2LedAction(&source->action.led, result.m_led);
                        break;
                    }
                // These types carry no payload in this wrapper, so only the header fields are
                // taken.
                case (byte)BS2NetActionType.TriggerAction:
                case (byte)BS2NetActionType.WlanAction:
                case (byte)BS2NetActionType.ThermalCamera:
                    break;
                case (byte)BS2NetActionType.Lift:
                    {
                        BS2NetLiftAction.FromBS2LiftAction(&source->action.lift, result.m_lift);
                        break;
                    }
            }
        }

        /// <summary>
        /// Writes the header fields and then the single payload chosen by the type. The switch
        /// reads the type back from the byte just stored, so it branches on the same value the
        /// native record now holds. Payload members for other types, and any type without a case,
        /// leave those native bytes as they were.
        /// </summary>
        unsafe internal static void ToBS2Action(BS2NetAction source, BS2Action* result)
        {
            result->deviceID = (uint)source.m_deviceId;
            result->type = (byte)source.m_type;
            result->stopFlag = (byte)source.m_stopFlag;
            result->delay = source.m_delay;

            switch (result->type)
            {
                case (byte)BS2NetActionType.Relay:
                    {
                        BS2NetRelayAction.ToBS2RelayAction(source.m_relay, &result->action.relay);
                        break;
                    }
                case (byte)BS2NetActionType.OutputPort:
                    {
                        BS2NetOutputPortAction.ToBS2OutputPortAction(source.m_outputPort, &result->action.output);
                        break;
                    }
                case (byte)BS2NetActionType.Sound:
                    {
                        BS2NetSoundAction.ToBS2SoundAction(source.m_sound, &result->action.sound);
                        break;
                    }
                case (byte)BS2NetActionType.Display:
                    {
                        BS2NetDisplayAction.ToBS2DisplayAction(source.m_display, &result->action.display);
                        break;
                    }
                case (byte)BS2NetActionType.Buzzer:
                    {
                        BS2NetBuzzerAction.ToBS2BuzzerAction(source.m_buzzer, &result->action.buzzer);
                        break;
                    }
                case (byte)BS2NetActionType.Led:
                    {
                        BS2NetLedAction.ToBS2LedAction(source.m_led, &result->action.led);
                        break;
                    }
                // No payload is written for these types, so the native payload bytes keep their
                // prior contents.
                case (byte)BS2NetActionType.TriggerAction:
                case (byte)BS2NetActionType.WlanAction:
                case (byte)BS2NetActionType.ThermalCamera:
                    break;
                case (byte)BS2NetActionType.Lift:
                    {
                        BS2NetLiftAction.ToBS2LiftAction(source.m_lift, &result->action.lift);
                        break;
                    }
            }
        }

        public UInt32 DeviceId
        {
            get { return (m_deviceId); }
            set { m_deviceId = value; }
        }

        public BS2NetActionType Type
        {
            get { return (m_type); }
            set { m_type = value; }
        }

		public BS2NetStopFlag StopFlag
        {
            get { return (m_stopFlag); }
            set { m_stopFlag = value; }
        }

		public ushort Delay
        {
            get { return (m_delay); }
            set { m_delay = value; }
        }

		/// <summary>
		/// The payload getters have no setter: the returned object is the same one the conversions
		/// read and write.
		/// </summary>
		public BS2NetRelayAction Relay
        {
            get { return (m_relay); }
        }

        public BS2NetOutputPortAction OutputPort
        {
            get { return (m_outputPort); }
        }

        public BS2NetDisplayAction Display
        {
            get { return (m_display); }
        }

        public BS2NetSoundAction Sound
        {
            get { return (m_sound); }
        }

        public BS2NetLedAction Led
        {
            get { return (m_led); }
        }

        public BS2NetBuzzerAction Buzzer
        {
            get { return (m_buzzer); }
        }

        public BS2NetLiftAction Lift
        {
            get { return (m_lift); }
        }
    }
}
