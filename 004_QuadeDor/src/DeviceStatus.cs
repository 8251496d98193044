/*
 * Decodes a status payload: seven 16-bit counters at offsets 0-12, followed at offset 46 by an
 * event record that DeviceEvent.TryParseEvent parses. It returns false only when that event parse
 * does, and dest is assigned even then.
 */
using System.Collections.Generic;

namespace QuadeDor
{
    class DeviceStatus
    {
        internal ushort EventsCount { get; private set; }
        internal ushort AlarmsCount { get; private set; }
        internal ushort FaultsCount { get; private set; }
        internal ushort ConditionsCount { get; private set; }
        internal ushort ConicidencesCount { get; private set; }
        internal ushort IsolatedCount { get; private set; }
        internal ushort DetectorsCount { get; private set; }
        internal DeviceEvent Event { get; private set; }
        internal static bool TryParseStatus(List<byte> source, out DeviceStatus dest)
        {
            dest = new DeviceStatus();
            dest.EventsCount = FenvabexUtils.ExtractUshort(source, 0);
            dest.AlarmsCount = FenvabexUtils.ExtractUshort(source, 2);
            dest.FaultsCount = FenvabexUtils.ExtractUshort(source, 4);
            dest.ConditionsCount = FenvabexUtils.ExtractUshort(source, 6);
            dest.ConicidencesCount = FenvabexUtils.ExtractUshort(source, 8);
            dest.IsolatedCount = FenvabexUtils.ExtractUshort(source, 10);
            dest.DetectorsCount = FenvabexUtils.ExtractUshort(source, 12);

            DeviceEvent e;
            // Bytes 14-45 are skipped. The event's offsets count from 46, so its Number comes from
            // bytes 46-47; a payload shorter than 46 bytes makes GetRange throw.
            if (!DeviceEvent.TryParseEvent(source.GetRange(46, source.Count - 46), out e))
            {
                return false;
            }
            dest.Event = e;
            return true;
        }
    }
}
