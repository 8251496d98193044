/*
 * Helpers for the device protocol and the core: big-endian decoding of packet bytes into integers,
 * dates and per-device maps, encoding of times back into bytes, trace dumps of packets, a registry
 * flag, checks on whether a user's card should be written to given access points, and messages
 * that set castle_id on core objects. All methods are static and keep no state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Diagnostics;
using System.Text;
using ITV.Shared;
using ITV.Misc;
using SharpUtils;
using QuadeDor.norrinix_run.Properties;
using Microsoft.Win32;

namespace QuadeDor
{
    static class SphinxUtils
    {
        internal static bool IsBidirectionalMode()
        {
            // A missing key or value means false; a value not stored as a 32-bit integer makes the
            // unboxing cast throw, and any nonzero number means true.
            var regKey = Registry.LocalMachine.OpenSubKey(ITVRegInfo.ITVRegKey + "\\Sphinx",false);
            if (regKey == null) return false;

            var value = regKey.GetValue("BidirectionalMode",null);
            if (value == null) return false;

            return (int)value != 0;
        }

        public static void DbgPacket2(SphinxPacket packet,string ex = "",bool isSend = false)
        {
            // Same dump as DbgPacket, but the ex text goes in braces at the end rather than the
            // front; each data byte is written as two hex digits and a bar, such as 0A|.
            var str = string.Format("sphinx dbg2 policy {3} trid: {0}, type: {1}, cmd = {2}, data: ", packet.TransactionId, packet.PackType, packet.Command,isSend?"-->":"<--");
            for (int i = 0; i < packet.UserData.Count; i++)
            {
                str += string.Format("{0:X02}|", packet.UserData[i]);
            }

            if (!string.IsNullOrWhiteSpace(ex))
            {
                str += "{" + ex + "}";
            }
            Trace.WriteLine(str);
        }

        public static void DbgPacket(SphinxPacket packet,string ex = "", bool isSend = false)
        {
            var str = string.Format("sphinx dbg {3} trid: {0}, type: {1}, cmd = {2}, data: ", packet.TransactionId, packet.PackType, packet.Command,isSend?"-->":"<--");
            for (int i = 0; i < packet.UserData.Count; i++)
            {
                str += string.Format("{0:X02}|", packet.UserData[i]);
            }

            if (!string.IsNullOrWhiteSpace(ex))
            {
                str = str.Insert(0, "{" + ex + "}");
            }
            Trace.WriteLine(str);
        }

        public static int GetInt32(IList<byte> data, int index)
        {
            // Big-endian: 00 00 01 02 gives 258, and the top byte's shift makes high values
            // negative, so FF FF FF FF gives -1.
            return (data[index] << 24) + (data[index + 1] << 16) + (data[index + 2] << 8) + data[index + 3];
        }

        public static UInt16 GetUInt16(IList<byte> data, int index)
        {
            // Big-endian: 01 02 gives 258.
            return (UInt16)((data[index] << 8) + data[index + 1]);
        }

        public static int GetInt32(SphinxPacket packet, int index)
        {
            return (packet.UserData[index] << 24) + (packet.UserData[index + 1] << 16) + (packet.UserData[index + 2] << 8) + packet.UserData[index + 3];
        }

        public static DateTime ParseDateTime(SphinxPacket packet, int dtOffset, bool isShort)
        {
            // The short form is seven bytes: a two-byte year, then month, day, hour, minute and
            // second. The long form is six big-endian 4-byte integers in the same order.
            // Out-of-range fields make the DateTime constructor throw.
            if (isShort)
            {
                return new DateTime((packet.UserData[dtOffset] << 8) + packet.UserData[dtOffset + 1], packet.UserData[dtOffset + 2], packet.UserData[dtOffset + 3],
                packet.UserData[dtOffset + 4], packet.UserData[dtOffset + 5], packet.UserData[dtOffset + 6]);
            }
            else
                return new DateTime(SphinxUtils.GetInt32(packet.UserData, dtOffset),
                SphinxUtils.GetInt32(packet.UserData, dtOffset + 4), SphinxUtils.GetInt32(packet.UserData, dtOffset + 8),
                SphinxUtils.GetInt32(packet.UserData, dtOffset + 12), SphinxUtils.GetInt32(packet.UserData, dtOffset + 16),
                SphinxUtils.GetInt32(packet.UserData, dtOffset + 20));

        }

        public static void NotifyWithOperator(SphinxTreeBase source, string echoMessage, string actionOperator)
        {
            // A known, non-blank operator is named in parentheses after the message; otherwise the
            // bare message is sent.
            if(!string.IsNullOrWhiteSpace(actionOperator))
            if (SprParser.Get().IntellectUsers.TryGetValue(actionOperator, out var operatorUser))
            {
                source.SendMessage("SYSTEM_MESSAGE",
                    string.Format("{0} ({1})", echoMessage, operatorUser.Name));
                return;
            }
            source.SendMessage("SYSTEM_MESSAGE",
                    echoMessage);
        }

        /// <summary>
        /// Produces the short form ParseDateTime reads: two big-endian year bytes, so 2024 gives
        /// 07 E8, then month through second: seven bytes in all.
        /// </summary>
        public static List<byte> DateTimeToSphinxTime(DateTime dt)
        {
            return new List<byte>(BitConverter.GetBytes((UInt16)dt.Year).Reverse())
            {
                (byte)dt.Month, (byte)dt.Day,
                (byte)dt.Hour,(byte)dt.Minute, (byte)dt.Second
            };
        }

        public static List<byte> TimeSpanToSphinxSpan(TimeSpan ts)
        {
            // Whole minutes as two bytes, high first: 90 minutes gives 00 5A.
            return new List<byte>()
            {
                (byte)((int)ts.TotalMinutes >> 8),
                (byte)ts.TotalMinutes
            };
        }

        public static void InjectDateTime(Msg message, SphinxPacket packet, int offset)
        {
            // Reads the short seven-byte form, and sets date as dd.MM.yy and time as HH:mm:ss.
            var dt = ParseDateTime(packet, offset, true);
            message.SetParam("date", dt.ToString("dd.MM.yy"));
            message.SetParam("time", dt.ToString("HH:mm:ss"));
        }

        public static Dictionary<int, SphinxAp.ApState> ParseDevStates(this SphinxPacket packet)
        {
            Dictionary<int, SphinxAp.ApState> result = new Dictionary<int, SphinxAp.ApState>();
            // Each four-byte big-endian entry holds a device number in its top three bytes and
            // state bits in its low byte; an entry of FF FF FF FF ends the list early.
            for (int i = 0; i < packet.UserData.Count; i += 4)
            {
                var entry = SphinxUtils.GetInt32(packet, i);
                if (entry == -1)
                {
                    break;
                }
                // Entry 00 00 05 13 gives device 5, with bit 4 set for the flag and ApMode 3 from
                // the low three bits. The long mask keeps the key positive, and a repeated device
                // number makes Add throw.
                result.Add((int)((entry & 0xFFFFFF00L) >> 8), new SphinxAp.ApState((entry & 0x10) != 0, (SphinxAp.ApState.ApMode)(entry & 0x07)));
            }
            return result;
        }

        public static Dictionary<int, bool> ParseDeviceVariable(SphinxPacket packet)
        {
            Dictionary<int, bool> result = new Dictionary<int, bool>();
            // The 32-bit value sits at offset 8; BitArray takes its bytes least significant first,
            // so bit 0 of the value is key 0 on little-endian hosts.
            var value = SphinxUtils.GetInt32(packet, 8);
            // The trace line shows one mark per bit, + for set and o for clear, and the result
            // always holds keys 0 to 31.
            var str = "debug variable: ";
            var ba = new BitArray(BitConverter.GetBytes(value));
            for (int i = 0; i < 32; i++)
            {
                str += ba[i] ? "+" : "o";
                result.Add(i, ba[i]);
            }
            Trace.WriteLine(str);
            return result;
        }

        public static Dictionary<int, byte> ParseDevQualities(this SphinxPacket packet)
        {
            Dictionary<int, byte> result = new Dictionary<int, byte>();
            for (int i = 0; i < packet.UserData.Count; i += 4)
            {
                var entry = SphinxUtils.GetInt32(packet, i);
                if (entry == -1)
                {
                    break;
                }
                // Same layout as the device states, but the whole low byte is kept: 00 00 05 13
                // gives key 5 with value 0x13.
                result.Add((int)((entry & 0xFFFFFF00L) >> 8), (byte)(entry & 0x000000FF));
            }
            return result;
        }

        internal static bool IsNeedWrite(User user, SphinxAp baseDevice)
        {
			// A user with IsAlwaysLevel and at least one card gets true for any access point;
			// otherwise the result is true only when a level from GetLevels includes this point's
			// CoreId.
			if (user.IsAlwaysLevel && user.Cards.Count > 0) return true;
			return SprParser.Get().GetLevels(user, true).Any(lvl => lvl.AccessPoints.Any(y => y.Id == baseDevice.CoreId));
        }

        internal static bool IsNeedWrite(User user, IEnumerable<SphinxAp> baseDevices)
        {
            // No card, a block, an expiry before now, or a start after now rules the user out; a
            // null or MinValue date does not count.
            if (user.Cards.Count == 0
                ||user.IsBlocked
                || (user.Expired != null && user.Expired != DateTime.MinValue && user.Expired < DateTime.Now)
                || (user.Begin != null && user.Begin != DateTime.MinValue && user.Begin > DateTime.Now))
                return false;
            // A user in the guest department from the registry is excluded; errors while reading
            // that value are ignored.
            try
            {
                var guestRegistry = new SphinxRegistry("GuestDepartment");
                if (user.DepId == guestRegistry.Value) return false;
            }
            catch
            {
            }

            ushort facility;
            ulong code;
            // The first card's facility must parse as a 16-bit unsigned number and its code as a
            // 64-bit unsigned number.
            if (!ushort.TryParse(user.Cards[0].Facility, out facility) || !ulong.TryParse(user.Cards[0].Code, out code))
                return false;

            foreach (var baseDevice in baseDevices)
                if (IsNeedWrite(user, baseDevice)) return true;
            return false;
        }

        internal static void SetCastleId(string obj, string id, int castleID)
        {
            // The update carries no fields besides castle_id.
            Msg setCastleIdMsg = CoreMessageHelper.GetUpdateObjectMessage(obj, id, new Dictionary<string, object>());
            setCastleIdMsg.SetParam("castle_id", castleID);
            TreeBase.SendMessage(setCastleIdMsg);
        }

        internal static void SetIdUser(this User user, int castleID)
        {
            Msg setCastleIdMsg = CoreMessageHelper.GetUpdateObjectMessage("PERSON", user.Id, new Dictionary<string, object>());
            setCastleIdMsg.SetParam("castle_id", castleID);
            TreeBase.SendMessage(setCastleIdMsg);
        }

        internal static void SetIdTZ(this Timezone tz, int castleID)
        {
            // A null time zone sends nothing; the zone's Number is the object id.
            if (tz == null) return;
            Msg setCastleIdMsg = CoreMessageHelper.GetUpdateObjectMessage("TIME_ZONE", tz.Number.ToString(), new Dictionary<string, object>());
            setCastleIdMsg.SetParam("castle_id", castleID);
            TreeBase.SendMessage(setCastleIdMsg);
        }

        internal static bool TryManyDequeue<T>(this ConcurrentQueue<T> cq, int count, out IList<T> result)
        {
            // Takes up to count items, fewer if the queue runs dry; returns false only when none
            // were taken, including when count is zero or less.
            result = new List<T>();
            for (int i = 0; i < count; i++)
            {
                T item;
                if (cq.TryDequeue(out item))
                {
                    result.Add(item);
                }
            }
            if (result.Count == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
