using System;
using System.Linq;

namespace BS2Net
{
    public class BS2NetScheduledLockUnlockZone
    {
        /// <summary>
        /// Caps used both when reading counts from native memory and when deriving counts from the
        /// managed arrays.
        /// </summary>
        public const int MAX_DOORS = 32;

        public const int MAX_BYPASS_GROUPS = 16;

        public const int MAX_UNLOCK_GROUPS = 16;

        private uint m_zoneId;

        /// <summary>
        /// The id arrays here also start null. The Num properties report 0 for null, so an unset
        /// zone converts with empty lists.
        /// </summary>
        private string m_name = null;

        private uint m_lockScheduleId;

        private uint m_unlockScheduleId;

        private byte m_bidirectionalLock;

        private byte m_disabled;

        private byte m_alarmed;

        private uint[] m_doorIds = null;

        private uint[] m_bypassGroupIds = null;

        private uint[] m_unlockGroupIds = null;

        /// <summary>
        /// Six opaque bytes kept at offsets 162 to 167 so a read-then-write round trip preserves
        /// them.
        /// </summary>
        private byte[] m_reserved;

        /// <summary>
        /// Five alarm actions, each 32 bytes, occupying offsets 168 to 327.
        /// </summary>
        private BS2NetAction[] m_alarm;

        private byte[] m_reserved2;

        public BS2NetScheduledLockUnlockZone()
        {
            this.m_reserved = new byte[6];
            this.m_alarm = new BS2NetAction[5];
            for (int id = 0; id < 5; id++)
            {
                this.m_alarm[id] = new BS2NetAction();
            }
            // Sized from MAX_DOORS, giving 32 opaque bytes at offsets 328 to 359, just before the
            // door id list.
            this.m_reserved2 = new byte[BS2NetScheduledLockUnlockZone.MAX_DOORS];
        }

        internal static unsafe void FromBS2ScheduledLockUnlockZone(BS2ScheduledLockUnlockZone* source, BS2NetScheduledLockUnlockZone result)
        {
            result.m_zoneId = *((uint*)(source + 0));
            BS2NetUtils.CharArrayToString((sbyte*)((long)(source) + 4), 144, out result.m_name);
            result.m_lockScheduleId = *((uint*)((long)(source) + 148));
            result.m_unlockScheduleId = *((uint*)((long)(source) + 152));
            // The three flags are stored as the raw bytes read. ToBS2ScheduledLockUnlockZone
            // writes them back as 0 or 1.
            result.m_bidirectionalLock = ((byte*)source)[159];
            result.m_disabled = ((byte*)source)[160];
            result.m_alarmed = ((byte*)source)[161];
            for (int id = 0; id < result.m_reserved.Length; id++)
            {
                result.m_reserved[id] = ((byte*)source)[162 + id];
            }
            for (int id = 0; id < result.m_alarm.Length; id++)
            {
                BS2NetAction.FromBS2Action((BS2Action*)((long)(source) + id * 32 + 168), result.m_alarm[id]);
            }
            for (int id = 0; id < result.m_reserved2.Length; id++)
            {
                result.m_reserved2[id] = ((byte*)source)[328 + id];
            }
            // The native count is clamped before allocating. A count byte of 40 yields 32 doors
            // read from offsets 360 to 487.
            int numDoors = Math.Min((int)((byte*)source)[156], MAX_DOORS);
            result.m_doorIds = new uint[numDoors];
            for (int id = 0; id < numDoors; id++)
            {
                result.m_doorIds[id] = *((uint*)((long)(source) + id * 4 + 360));
            }
            // Bypass group ids sit at 488, so 16 ids fill 488 to 551.
            int numBypassGroups = Math.Min((int)((byte*)source)[157], MAX_BYPASS_GROUPS);
            result.m_bypassGroupIds = new uint[numBypassGroups];
            for (int id = 0; id < numBypassGroups; id++)
            {
                result.m_bypassGroupIds[id] = *((uint*)((long)(source) + id * 4 + 488));
            }
            // Unlock group ids start at 552, directly after the 16 bypass slots.
            int numUnlockGroups = Math.Min((int)((byte*)source)[158], MAX_UNLOCK_GROUPS);
            result.m_unlockGroupIds = new uint[numUnlockGroups];
            for (int id = 0; id < numUnlockGroups; id++)
            {
                result.m_unlockGroupIds[id] = *((uint*)((long)(source) + id * 4 + 552));
            }
        }

        /// <summary>
        /// Count bytes come from the Num properties, so an array longer than its cap writes only
        /// the first cap entries. A null array writes count 0 and its loop does not run.
        /// </summary>
        internal static unsafe void ToBS2ScheduledLockUnlockZone(BS2NetScheduledLockUnlockZone source, BS2ScheduledLockUnlockZone* result)
        {
            *((uint*)(result + 0)) = source.m_zoneId;
            BS2NetUtils.StringToCharArray(source.m_name, (sbyte*)((long)(result) + 4), 144);
            *((uint*)((long)(result) + 148)) = source.m_lockScheduleId;
            *((uint*)((long)(result) + 152)) = source.m_unlockScheduleId;
            ((byte*)result)[156] = source.NumDoors;
            ((byte*)result)[157] = source.NumBypassGroups;
            ((byte*)result)[158] = source.NumUnlockGroups;
            ((byte*)result)[159] = source.m_bidirectionalLock != 0 ? (byte)1 : (byte)0;
            ((byte*)result)[160] = source.m_disabled != 0 ? (byte)1 : (byte)0;
            ((byte*)result)[161] = source.m_alarmed != 0 ? (byte)1 : (byte)0;
            for (int id = 0; id < source.m_reserved.Length; id++)
            {
                ((byte*)result)[162 + id] = source.m_reserved[id];
            }
            for (int id = 0; id < source.m_alarm.Length; id++)
            {
                BS2NetAction.ToBS2Action(source.m_alarm[id], (BS2Action*)((long)(result) + id * 32 + 168));
            }
            for (int id = 0; id < source.m_reserved2.Length; id++)
            {
                ((byte*)result)[328 + id] = source.m_reserved2[id];
            }
            // Slots beyond NumDoors are not written, so they keep whatever the caller's buffer
            // already held.
            for (int id = 0; id < source.NumDoors; id++)
            {
                *((uint*)((long)(result) + id * 4 + 360)) = source.m_doorIds[id];
            }
            for (int id = 0; id < source.NumBypassGroups; id++)
            {
                *((uint*)((long)(result) + id * 4 + 488)) = source.m_bypassGroupIds[id];
            }
            for (int id = 0; id < source.NumUnlockGroups; id++)
            {
                *((uint*)((long)(result) + id * 4 + 552)) = source.m_unlockGroupIds[id];
            }
        }

        public uint ZoneId
        {
            get { return this.m_zoneId; }
            set { this.m_zoneId = value; }
        }

        public string Name
        {
            get { return this.m_name; }
            set { this.m_name = value; }
        }

        public uint LockScheduleId
        {
            get { return this.m_lockScheduleId; }
            set { this.m_lockScheduleId = value; }
        }

        public uint UnlockScheduleId
        {
            get { return this.m_unlockScheduleId; }
            set { this.m_unlockScheduleId = value; }
        }

        public byte NumDoors
        {
            // Derived from the array: a 40-element array reports 32, and null reports 0.
            get { return this.m_doorIds == null ? (byte)0 : (byte)Math.Min((int)this.m_doorIds.Length, (int)MAX_DOORS); }
        }

        public byte NumBypassGroups
        {
            get { return this.m_bypassGroupIds == null ? (byte)0 : (byte)Math.Min((int)this.m_bypassGroupIds.Length, (int)MAX_BYPASS_GROUPS); }
        }

        public byte NumUnlockGroups
        {
            get { return this.m_unlockGroupIds == null ? (byte)0 : (byte)Math.Min((int)this.m_unlockGroupIds.Length, (int)MAX_UNLOCK_GROUPS); }
        }

        public byte BidirectionalLock
        {
            get { return this.m_bidirectionalLock; }
            set { this.m_bidirectionalLock = value; }
        }

        public byte Disabled
        {
            get { return this.m_disabled; }
            set { this.m_disabled = value; }
        }

        public byte Alarmed
        {
            get { return this.m_alarmed; }
            set { this.m_alarmed = value; }
        }

        /// <summary>
        /// Returns the live array; there is no setter, so edits go into this object's own bytes.
        /// </summary>
        public byte[] Reserved
        {
            get { return this.m_reserved; }
        }

        public BS2NetAction[] Alarm
        {
            get { return this.m_alarm; }
        }

        public byte[] Reserved2
        {
            get { return this.m_reserved2; }
        }

        /// <summary>
        /// Any length is accepted here, and the cap is applied only when counting or converting.
        /// </summary>
        public uint[] DoorIds
        {
            get { return this.m_doorIds; }
            set { this.m_doorIds = value; }
        }

        public uint[] BypassGroupIds
        {
            get { return this.m_bypassGroupIds; }
            set { this.m_bypassGroupIds = value; }
        }

        public uint[] UnlockGroupIds
        {
            get { return this.m_unlockGroupIds; }
            set { this.m_unlockGroupIds = value; }
        }
    }
}
