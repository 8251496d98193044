/*
 * Describes a door sensor as a device ID, a port number and a switch type. It copies them to and
 * from the native record, carrying the switch type as one byte.
 */
using System;

namespace BS2Net
{
    public class BS2NetDoorSensor
    {
        private UInt32 m_deviceId; 
        private byte m_port;
        private BS2NetSwitchType m_switchType;

        /// <summary>
        /// A new sensor defaults to device 0, port 0 and a normally open switch.
        /// </summary>
        public BS2NetDoorSensor()
        {
            m_deviceId = 0;
            m_port = 0;
            m_switchType = BS2NetSwitchType.NormalOpen;
        }

        unsafe internal static void FromBS2DoorSensor(BS2DoorSensor* source, BS2NetDoorSensor result)
        {
            result.m_deviceId = source->deviceID;
            result.m_port = source->port;
            // The native byte is cast straight to the enum, so a byte with no named member still
            // gives an enum value holding that number.
            result.m_switchType = (BS2NetSwitchType)source->switchType;
        }

        unsafe internal static void ToBS2DoorSensor(BS2NetDoorSensor source, BS2DoorSensor* result)
        {
            result->deviceID = (UInt32)(source.m_deviceId);
            result->port = source.m_port;
            result->switchType = (byte)source.m_switchType;
        }

        public UInt32 DeviceId
        {
            get { return (m_deviceId); }
            set { m_deviceId = value; }
        }

        public byte Port
        {
            get { return (m_port); }
            set { m_port = value; }
        }

        public BS2NetSwitchType SwitchType
        {
            get { return (m_switchType); }
            set { m_switchType = value; }
        }
    }
}
