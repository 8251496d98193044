/*
 * Managed mirrors of the ACU panel's configuration records. Reader, zone, partition and UDP
 * settings are sequential structs, and one aggregate holds the whole configuration with an array
 * for each kind of repeated item.
 */
using System.Runtime.InteropServices;

namespace QuadeDor.jalrofen_run.SDK
{
    [StructLayout(LayoutKind.Sequential)]
    struct ACU_READER_OPTION
    {
        internal byte ReaderType, ReaderPartlock, ReaderOpenTime, ReaderMode;
        /// <summary>
        /// No MarshalAs is given, so the string fields here and in the other structs use default
        /// string marshaling rather than fixed-size character buffers.
        /// </summary>
        internal string APBEntry, APBExit;
        internal byte APBType, APBHour, APBMin, APBSec, ReaderACSMode;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct ACU_ZONE_CONFIG
    {
        internal byte Number;
        internal string Name;
        internal byte Response, Double, Partition, Type;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct ACU_PARTITION_INFO
    {
        internal byte Enable;
        internal string Name, Account;
        internal byte EntryDelay1, EntryDelay2, ExitDelay1, ExitDelay2;
        internal ushort SirenTime;
        internal byte AlarmCount, Options;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct ACU_UDP_SETTINGS
    {
        internal byte LockFlag;
        internal int SiteKey;
        internal string Password;
    }

    /// <summary>The whole ACU configuration as the panel reports it.</summary>
    struct UCSAPI_ACU_OPTION
    {
        internal ACU_NET_SETTINGS NetSettings;
        internal ACU_SYSTEM_OPTION SystemOptions;
        internal ACU_UDP_SETTINGS UDPSettings;
        /// <summary>
        /// The arrays hold one entry per reader, partition, zone, door, input and PGM, as the panel
        /// reports them.
        /// </summary>
        internal ACU_READER_OPTION[] Readers;
        internal ACU_PARTITION_INFO[] Partitions;
        internal ACU_ZONE_CONFIG[] Zones;
        internal ACU_DOOR_OPTION[] Doors;
        internal ACU_INPUT_OPTION[] Inputs;
        internal ACU_PROGRAM_OPTION[] PGMs;
    }
}
