/*
 * Pairs a device ID with a relay port number, and copies both unchanged to and from the native
 * door relay record, filling objects the caller already holds.
 */
using System;

namespace BS2Net
{
    public class BS2NetDoorRelay
    {
        private UInt32 m_deviceId; 
        private byte m_port;

        /// <summary>
        /// A new relay points at device 0, port 0.
        /// </summary>
        public BS2NetDoorRelay()
        {
            m_deviceId = 0;
            m_port = 0;
        }

        unsafe internal static void FromBS2DoorRelay(BS2DoorRelay* source, BS2NetDoorRelay result)
        {
            result.m_deviceId = source->deviceID;
            result.m_port = source->port;
        }

        unsafe internal static void ToBS2DoorRelay(BS2NetDoorRelay source, BS2DoorRelay* result)
        {
            result->deviceID = (UInt32)(source.m_deviceId);
            result->port = source.m_port;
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
    }
}
