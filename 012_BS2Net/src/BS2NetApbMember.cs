/*
 * Pairs a device ID with a reader role for one anti-passback zone member, and copies both values
 * to and from the native record, carrying the role as a byte.
 */
using System;

namespace BS2Net
{
    public class BS2NetApbMember
    {
        private UInt32 m_deviceId;
        private BS2NetApbZoneReaderType m_type;

        /// <summary>
        /// A new member has device ID 0 and role None.
        /// </summary>
        public BS2NetApbMember()
        {
            m_deviceId = 0;
            m_type = BS2NetApbZoneReaderType.None;
        }

        unsafe internal static void FromBS2ApbMember(BS2ApbMember* source, BS2NetApbMember result)
        {
            result.m_deviceId = (UInt32)(source->deviceID);
            result.m_type = (BS2NetApbZoneReaderType)(source->type);
        }

        unsafe internal static void ToBS2ApbMember(BS2NetApbMember source, BS2ApbMember* result)
        {
            result->deviceID = (uint)(source.m_deviceId);
            result->type = (byte)(source.m_type);
        }

        public UInt32 DeviceId
        {
            get { return (m_deviceId); }
            set { m_deviceId = value; }
        }

        public BS2NetApbZoneReaderType Type
        {
            get { return (m_type); }
            set { m_type = value; }
        }
    }
}
