/*
 * Mirrors a native anti-passback zone: an ID, a name of up to 144 native characters, a type, two
 * counts, two flags, a reset duration and three fixed-size lists. Both conversion methods copy the
 * scalars first and then walk every slot of each managed list. The native record must therefore
 * provide at least 5 alarm actions, 64 reader entries and 16 bypass group IDs. The reader and
 * bypass counts are stored as plain numbers beside the lists and do not limit any loop.
 */
using System;
using System.Runtime.InteropServices;

namespace BS2Net
{
    public class BS2NetAntiPassbackZone
    {
        private UInt32 m_zoneId;
        private string m_name;
        private BS2NetApbZoneType m_type;

		/// <summary>
		/// Counts of entries in the reader and bypass lists. They are copied as-is and are not
		/// compared with the list capacities of 64 and 16.
		/// </summary>
		private byte m_numReaders;
		private byte m_numBypassGroups;

		private bool m_disabled;
		private bool m_alarmed;
		private UInt32 m_resetDuration; 

        /// <summary>
        /// Fixed capacities set in the constructor. The conversion loops take their bounds from
        /// Count, so these sizes decide how many native elements are touched.
        /// </summary>
        private BS2NetRefArray<BS2NetAction> m_alarm;
        private BS2NetRefArray<BS2NetApbMember> m_readers;
        private BS2NetValueArray<UInt32> m_bypassGroupIds;

        public BS2NetAntiPassbackZone()
        {
            m_zoneId = 0;
            m_name = string.Empty;
            m_type = BS2NetApbZoneType.Hard;
			m_numReaders = 0;
			m_numBypassGroups = 0;
			m_disabled = false;
			m_alarmed = false;
			m_resetDuration = 0;
            m_alarm = new BS2NetRefArray<BS2NetAction>(5);
            m_readers = new BS2NetRefArray<BS2NetApbMember>(64);
            m_bypassGroupIds = new BS2NetValueArray<uint>(16);
        }

        unsafe internal static void FromBS2AntiPassbackZone(BS2AntiPassbackZone* source, BS2NetAntiPassbackZone result)
        {
            result.m_zoneId = source->zoneID;
            BS2NetUtils.CharArrayToString(source->name, 144, out result.m_name);
			result.m_type = (BS2NetApbZoneType)source->type;
			result.m_numReaders = source->numReaders;
			result.m_numBypassGroups = source->numBypassGroups;
			// Any nonzero native byte becomes true. The reverse conversion writes only 1 or 0, so
			// a stored value such as 2 comes back as 1.
			result.m_disabled = source->disabled == 0 ? false : true;
			result.m_alarmed = source->alarmed == 0 ? false : true;
			result.m_resetDuration = source->resetDuration;

            // All five alarm slots are converted even if the zone uses fewer, each into the action
            // object already held in that slot.
            for (int i = 0; i < result.m_alarm.Count; i++)
                BS2NetAction.FromBS2Action(&source->alarm[i], result.m_alarm[i]);

            for (int i = 0; i < result.m_readers.Count; i++)
                BS2NetApbMember.FromBS2ApbMember(&source->readers[i], result.m_readers[i]);

            for (int i = 0; i < result.m_bypassGroupIds.Count; i++)
                result.m_bypassGroupIds[i] = source->bypassGroupIDs[i];
        }

        unsafe internal static void ToBS2AntiPassbackZone(BS2NetAntiPassbackZone source, BS2AntiPassbackZone* result)
        {
            result->zoneID = source.m_zoneId;
            // The shared helper writes the name into the native 144-element buffer and decides how
            // longer strings are handled.
            BS2NetUtils.StringToCharArray(source.m_name, result->name, 144);
			result->type = (byte)source.m_type;
			result->numReaders = source.m_numReaders;
			result->numBypassGroups = source.m_numBypassGroups;
			result->disabled = source.m_disabled ? (byte)1 : (byte)0;
			result->alarmed = source.m_alarmed ? (byte)1 : (byte)0;
			result->resetDuration = source.m_resetDuration;

			// Every managed slot is written back, including unused ones, so their current contents
			// replace whatever the native record held.
			for (int i = 0; i < source.m_alarm.Count; i++)
                BS2NetAction.ToBS2Action(source.m_alarm[i], &result->alarm[i]);

            for (int i = 0; i < source.m_readers.Count; i++)
                BS2NetApbMember.ToBS2ApbMember(source.m_readers[i], &result->readers[i]);

            for (int i = 0; i < source.m_bypassGroupIds.Count; i++)
                result->bypassGroupIDs[i] = source.m_bypassGroupIds[i];
        }

        public UInt32 ZoneId
        {
            get { return (m_zoneId); }
            set { m_zoneId = value; }
        }

        public string Name
        {
            get { return (m_name); }
            set { m_name = value; }
        }

        public BS2NetApbZoneType Type
        {
            get { return (m_type); }
            set { m_type = value; }
        }

		public byte NumReaders
        {
            get { return (m_numReaders); }
            set { m_numReaders = value; }
        }

		public byte NumBypassGroups
        {
            get { return (m_numBypassGroups); }
            set { m_numBypassGroups = value; }
        }

		public bool Disabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return (m_disabled); }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_disabled = value; }
        }

		public bool Alarmed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return (m_alarmed); }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_alarmed = value; }
        }

		public UInt32 ResetDuration
        {
            get { return (m_resetDuration); }
            set { m_resetDuration = value; }
        }

		public BS2NetRefArray<BS2NetAction> Alarm
        {
            get { return (m_alarm); }
        }

        public BS2NetRefArray<BS2NetApbMember> Readers
        {
            get { return (m_readers); }
        }

        public BS2NetValueArray<UInt32> BypassGroupIds
        {
            get { return (m_bypassGroupIds); }
        }
    }
}
