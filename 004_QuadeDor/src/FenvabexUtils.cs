/*
 * Shared helpers for the device tree and its packets. They cover the table from reaction names to
 * echo text and key byte, byte stuffing for packet framing, and big-endian and nibble-swap
 * conversions. They also trim dot-separated ids and build the create-object messages for loops and
 * sensors from a per-panel text file.
 */
using ITV.Misc;
using SharpUtils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using QuadeDor.fenvabex_run.Properties;

namespace QuadeDor
{
    internal static class FenvabexUtils
    {
        //создан при первом обращении
        private static Dictionary<string, KeyValuePair<string, byte>> _networkKeysSync;

        static FenvabexUtils()
        {
            // Maps each reaction name to the operator echo text and the key byte paired with it.
            _networkKeysSync = new Dictionary<string, KeyValuePair<string, byte>>() 
            {
                { "SILENCE", new KeyValuePair<string, byte>(Resources.OpEchoBuzzer, 0x9) },
                { "RESET", new KeyValuePair<string, byte>(Resources.OpEchoReset, 0xef) },
                { "SND_ON", new KeyValuePair<string, byte>(Resources.OpEchoSndOn, 15) },
                { "SND_OFF", new KeyValuePair<string, byte>(Resources.OpEchoSndOff, 0x12) },
                { "SND_ENABLE", new KeyValuePair<string, byte>(Resources.OpEchoSndEn, 0xeb) },
                { "SND_DISABLE", new KeyValuePair<string, byte>(Resources.OpEchoSndDis, 0xec) },
                { "SND_DELAY_ON", new KeyValuePair<string, byte>(Resources.OpEchoSndDOn, 0xee) },
                { "SND_DELAY_OFF", new KeyValuePair<string, byte>(Resources.OpEchoSndDOff, 0xed) },
                { "FB_START", new KeyValuePair<string, byte>(Resources.OpEchoFBStart, 31) },
                { "FB_STOP", new KeyValuePair<string, byte>(Resources.OpEchoFBStop, 22) },
                { "FB_ENABLE", new KeyValuePair<string, byte>(Resources.OpEchoFBEn, 0xe6) },
                { "FB_DISABLE", new KeyValuePair<string, byte>(Resources.OpEchoFBDis, 0xe7) },
                { "FB_DELAY_ON", new KeyValuePair<string, byte>(Resources.OpEchoFBDOn, 0xe9) },
                { "FB_DELAY_OFF", new KeyValuePair<string, byte>(Resources.OpEchoFBDOff, 0xe8) }
            };
        }

        internal static bool TryGetNetworkKeyByReact(string react, out KeyValuePair<string, byte> key)
        {
            // The lookup is exact and case-sensitive; an unknown reaction returns false with a
            // default pair.
            return _networkKeysSync.TryGetValue(react, out key);
        }

        internal static ushort ExtractUshort(List<byte> source, int index)
        {
            // Reads the two bytes at index as big-endian. They are reversed for BitConverter, so
            // on a little-endian machine 0x12, 0x34 gives 0x1234. It throws when fewer than two
            // bytes remain from index.
            return BitConverter.ToUInt16(Enumerable.Reverse(source.GetRange(index, 2)).ToArray(), 0);
        }

        /// <summary>
        /// Undoes StaffData: each 0xfd escape is removed and the byte after it gets its top bit
        /// back, so 0xfd, 0x7e becomes 0xfe. A 0xfd in the last position is left as is.
        /// </summary>
        internal static void UnstaffData(List<byte> source)
        {
            for (int i = 0; i < source.Count - 1; i++)
            {
                if (source[i] == 0xfd)
                {
                    source.RemoveAt(i);
                    source[i] = (byte)(source[i] | 0x80);
                }
            }
        }

        /// <summary>
        /// Escapes 0xfe and 0xfd so they cannot appear inside a frame that starts and ends with
        /// 0xfe. The byte loses its top bit and 0xfd is put before it, so 0xfe becomes 0xfd, 0x7e.
        /// </summary>
        internal static void StaffData(List<byte> source)
        {
            for (int i = 0; i < source.Count; i++)
            {
                if (source[i] == 0xfe || source[i] == 0xfd)
                {
                    // After the insert the masked byte sits at i+1, where the next pass finds a
                    // value below 0x80, so it is not escaped again.
                    source[i] &= 0x7f;
                    source.Insert(i, (byte)0xfd);
                }
            }
        }

        /// <summary>
        /// Returns null when the file is missing or any line has the wrong form, and an empty list
        /// for an empty file. byte.Parse throws on a non-numeric or out-of-range field.
        /// </summary>
        internal static List<Msg> CustomParseFromFolder(string coreId)
        {
            List<Msg> props = new List<Msg>();
            // The file is Fenvabex\PanelN.txt beside the executable, where N is coreId.
            string path = string.Format("{0}\\Fenvabex\\Panel{1}.txt", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), coreId);
            if (!File.Exists(path)) return null;
            string[] fileStrings = File.ReadAllLines(path);
            List<byte> numbersSync = new List<byte>();
            Dictionary<byte, string> sensorTypesSync = new Dictionary<byte, string>();
            foreach (string str in fileStrings)
            {
                // Each line must be exactly 91 characters and split on '|' into five non-empty
                // fields; the first four are loop, sensor number, type code and description.
                if (str.Length != 91) return null;
                string[] strArray = str.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                if (strArray.Length != 5) return null;
                byte loop = byte.Parse(strArray[0]);
                byte number = byte.Parse(strArray[1]);
                byte type = byte.Parse(strArray[2]);
                // A loop create message with id "core.loop" under the core is emitted once, on the
                // first line of that loop, so it always comes before that loop's sensors.
                if (!numbersSync.Contains(loop))
                {
                    Dictionary<string, object> loopProps = new Dictionary<string, object>();
                    loopProps.Add("number", loop);
                    string loopName = string.Format("C#{0} L#{1}", coreId, loop);
                    loopProps.Add("objname", loopName);
                    loopProps.Add("name", loopName);
                    props.Add(CoreMessageHelper.GetCreateObjectMessage("FENVABEX_LOOP", string.Format("{0}.{1}", coreId, loop), coreId, loopProps));
                    numbersSync.Add(loop);
                }
                Dictionary<string, object> sensorProps = new Dictionary<string, object>();
                sensorProps.Add("number", number);
                // For example, core 1, loop 2, number 5 and description "X   " give "C#1 L#2 E#005
                // X".
                string sensorName = string.Format("C#{0} L#{1} E#{2:D3} {3}", coreId, loop, number, strArray[3].TrimEnd(' '));
                sensorProps.Add("objname", sensorName);
                sensorProps.Add("name", sensorName);
                if (!sensorTypesSync.ContainsKey(type))                
                    sensorTypesSync.Add(type, strArray[3].TrimEnd(' '));                
                // A type code outside this list gives a sensor with no "_marker" property.
                switch (type)
                {
                    case 0x1:
                        sensorProps.Add("_marker", "arts_mcp");
                        break;
                    case 0x2:
                        sensorProps.Add("_marker", "arts_opt");
                        break;
                    case 0x4:
                        sensorProps.Add("_marker", "arts_tem");
                        break;
                    case 0x6:
                        sensorProps.Add("_marker", "arts_2io");
                        break;
                    case 0x7:
                        sensorProps.Add("_marker", "arts_4io");
                        break;
                    case 0x9:
                        sensorProps.Add("_marker", "arts_4i");
                        break;
                    case 0xc:
                        sensorProps.Add("_marker", "arts_mul");
                        break;
                }
                props.Add(CoreMessageHelper.GetCreateObjectMessage("FENVABEX_SENSOR", string.Format("{0}.{1}.{2}", coreId, loop, number), string.Format("{0}.{1}", coreId, loop), sensorProps));
            }
            return props;
        }

        internal static byte GetRevertedByte(byte source)
        {
            // Swaps the two nibbles, so 0x12 gives 0x21.
            return (byte)((source & 0xf) << 4 | (source >> 4) & 0xff);
        }

        internal static byte[] GetRevBCDStr(byte source)
        {
            // For example, 0x12 gives the ASCII bytes of "21"; hex digits come out in upper case.
            return Encoding.ASCII.GetBytes(GetRevertedByte(source).ToString("X2"));
        }

        /// <summary>
        /// Keeps the first step dot-separated parts, so "1.2.5" with step 2 gives "1.2". It returns
        /// null when step is not positive or is larger than the number of parts.
        /// </summary>
        internal static string GetIdByStage(string id, int step)
        {
            string[] names = id.Split(new char[] { '.' });
            if (names.Length >= step && step > 0)
            {
                string res = names[0];
                for (int i = 1; i < step; i++)
                    res = res + "." + names[i];
                return res;
            }
            return null;
        }

        internal static bool IsInitOrSetParams(string evName)
        {
            return evName == "INIT" || evName == "SET_PARAMS";
        }
    }
}
