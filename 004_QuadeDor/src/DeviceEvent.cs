/*
 * Decodes a panel event record from a byte list and writes it to the trace. TryParseEvent reads
 * fixed offsets into the properties and then two length-prefixed ASCII texts. Trace chooses a
 * per-type detail string from Param1..Param3. Date is the local time of parsing, not a value read
 * from the record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DebugForm;

namespace QuadeDor
{
    class DeviceEvent
    {
        internal ushort Number { get; private set; }
        internal EventClasses Class { get; private set; }
        internal EventTypes EventType { get; private set; }
        internal EventStatuses EventStatus { get; private set; }
        internal DateTime Date { get; private set; }
        internal ushort EventsCount { get; private set; }
        internal ushort Param1 { get; private set; }
        internal byte Param2 { get; private set; }
        internal byte Param3 { get; private set; }
        internal byte Param4 { get; private set; }
        internal byte Param5 { get; private set; }
        internal byte Param6 { get; private set; }
        internal byte EventId { get; private set; }
        internal string Text1 { get; private set; }
        internal string Text2 { get; private set; }
        /// <summary>
        /// Private, so instances come only from TryParseEvent.
        /// </summary>
        DeviceEvent()
        {
        }
        internal void Trace()
        {
            var add = string.Empty;
            if (EventType == EventTypes.General)
            {
                // Param2 is the high byte and Param3 the low byte of a 16-bit number: Param2 = 1
                // and Param3 = 44 print as '300'. D3 pads to at least 3 digits.
                add = string.Format("Alarm: '{0:D3}', Alarm No: '{1:D3}'", Param1, Param2 << 8 | Param3);
            }
            else if (EventType == EventTypes.Sensor)
            {
                add = string.Format("Alarm: '{0:D3}', Loop: '{1:D3}', Sensor: '{2:D3}'", Param1, Param2, Param3);
            }
            else if (EventType == EventTypes.Action)
            {
                add = string.Format("Action: '{0:D3}', Action No: '{1:D3}'", Param1, Param2 << 8 | Param3);
            }
            System.Diagnostics.Trace.WriteLine(string.Format("Fenvabex debug: Event. #{0:D6} Class: '{1}', Type: '{2}', Status: '{3}', Source: '{4:X2}' <{5}>",
                Number,
                Class.ToString().PadRight(6),
                EventType.ToString().PadRight(6),
                EventStatus.ToString().PadRight(6),
                EventId,
                add));
        }
        /// <summary>
        /// Offsets: 0-1 Number, 2 class, 3 type, 4 status, 11-12 EventsCount, 15-16 Param1, 17-21
        /// Param2..Param6, 22 EventId, 23 length of Text1. Bytes 5-10 and 13-14 are not read. It
        /// returns true whenever it completes; a list that is too short makes the indexer or
        /// GetRange throw.
        /// </summary>
        internal static bool TryParseEvent(List<byte> source, out DeviceEvent dest)
        {
            dest = new DeviceEvent();
            dest.Number = FenvabexUtils.ExtractUshort(source, 0);
            dest.Class = (EventClasses)source[2];
            dest.EventType = (EventTypes)source[3];
            dest.EventStatus = (EventStatuses)source[4];
            dest.Date = DateTime.Now;
            dest.EventsCount = FenvabexUtils.ExtractUshort(source, 11);
            dest.Param1 = FenvabexUtils.ExtractUshort(source, 15);
            dest.Param2 = source[17];
            dest.Param3 = source[18];
            dest.Param4 = source[19];
            dest.Param5 = source[20];
            dest.Param6 = source[21];
            dest.EventId = source[22];

            dest.Text1 = string.Empty;
            dest.Text2 = string.Empty;

            // Text2's length byte follows Text1. With len = 3, Text1 is bytes 24-26 and byte 27 is
            // Text2's length; with len = 0, byte 24 itself is Text2's length.
            var pos = 24;
            var len = source[23];
            if (len != 0)
            {
                dest.Text1 = Encoding.ASCII.GetString(source.GetRange(24, len).ToArray());
                pos += len;
            }
            var len2 = source[pos];
            if (len2 != 0)
            {
                dest.Text2 = Encoding.ASCII.GetString(source.GetRange(pos + 1, len2).ToArray());
            }
            return true;
        }
    }
}
