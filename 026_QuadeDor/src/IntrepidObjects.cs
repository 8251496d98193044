/*
 * Describes the device object tree. It holds the type names, which types may hold which children,
 * each type's parent type and the poll command code per type. Object ids are dotted paths, so a
 * child's id is its parent's id plus ".n". GetParentObject walks one level up by combining the
 * parent-type map with that id rule, and GetNextFreeId picks the next unused ".n". It also pulls
 * the address, physical address and name out of a device-info packet, either into a dictionary or
 * into a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeDor.intrepid3_run.Properties;

namespace QuadeDor
{
    internal static class IntrepidObjects
    {
        internal const string INTREPID3 = "INTREPID3";
        internal const string INTREPID3_PM = "INTREPID3_PM";
        internal const string INTREPID3_PM_LINE = "INTREPID3_PM_LINE";
        internal const string INTREPID3_PM_CS = "INTREPID3_PM_CS";
        internal const string INTREPID3_PM_AUX = "INTREPID3_PM_AUX";
        internal const string INTREPID3_MTP = "INTREPID3_MTP";
        internal const string INTREPID3_MTP_LINE = "INTREPID3_MTP_LINE";
        internal const string INTREPID3_MTP_CS = "INTREPID3_MTP_CS";
        internal const string INTREPID3_330 = "INTREPID3_330";
        internal const string INTREPID3_RMODULE8 = "INTREPID3_RMODULE8";
        internal const string INTREPID3_ROUT8 = "INTREPID3_ROUT8";
        internal const string INTREPID3_RMODULE16 = "INTREPID3_RMODULE16";
        internal const string INTREPID3_ROUT16 = "INTREPID3_ROUT16";
        internal const string INTREPID3_AMODULE = "INTREPID3_AMODULE";
        internal const string INTREPID3_AIN = "INTREPID3_AIN";

        private static char _separatorChar = '.';
        private static string _separatorString = ".";

        /// <summary>
        /// Parent types that may hold children. Types missing here, such as INTREPID3_330, get an
        /// empty list from GetChildTypes.
        /// </summary>
        private static Dictionary<string, List<string>> _childTypes = new Dictionary<string, List<string>> {
            {INTREPID3_AMODULE, new List<string> {INTREPID3_AIN}},
            {INTREPID3_RMODULE8, new List<string> {INTREPID3_ROUT8}},
            {INTREPID3_RMODULE16, new List<string> {INTREPID3_ROUT16}},
            {INTREPID3_MTP, new List<string> { INTREPID3_MTP_LINE, INTREPID3_MTP_CS }},
            {INTREPID3_PM, new List<string> { INTREPID3_PM_LINE, INTREPID3_PM_CS, INTREPID3_PM_AUX }},
        };

        /// <summary>
        /// Each type's parent, for example PM_CS to PM_LINE to PM to INTREPID3. The root INTREPID3
        /// has no entry, so getParentType fails for it.
        /// </summary>
        private static Dictionary<string, string> _parentTypes = new Dictionary<string, string> {
            {INTREPID3_PM, INTREPID3},
            {INTREPID3_PM_LINE, INTREPID3_PM},
            {INTREPID3_PM_CS, INTREPID3_PM_LINE},
            {INTREPID3_PM_AUX, INTREPID3_PM},
            {INTREPID3_MTP, INTREPID3},
            {INTREPID3_MTP_LINE, INTREPID3_MTP},
            {INTREPID3_MTP_CS, INTREPID3_MTP_LINE},
            {INTREPID3_330, INTREPID3},
            {INTREPID3_RMODULE8, INTREPID3},
            {INTREPID3_ROUT8, INTREPID3_RMODULE8},
            {INTREPID3_RMODULE16, INTREPID3},
            {INTREPID3_ROUT16, INTREPID3_RMODULE16},
            {INTREPID3_AMODULE, INTREPID3},
            {INTREPID3_AIN, INTREPID3_AMODULE}
        };

        /// <summary>
        /// Several types share each code. For example, all four PM types map to 0x0100.
        /// </summary>
        private static Dictionary<string, ushort> _typeToPollType = new Dictionary<string, ushort> {
            {INTREPID3_PM, 0x0100},
            {INTREPID3_PM_AUX, 0x0100},
            {INTREPID3_PM_CS, 0x0100},
            {INTREPID3_PM_LINE, 0x0100},
            
            {INTREPID3_RMODULE16, 0x0200},
            {INTREPID3_ROUT16, 0x0200},
            
            {INTREPID3_RMODULE8, 0x0300},
            {INTREPID3_ROUT8, 0x0300},
        
            {INTREPID3_AMODULE, 0x0400},
            {INTREPID3_AIN, 0x0400},
            
            {INTREPID3_MTP, 0x0500},
            {INTREPID3_MTP_CS, 0x0500},
            {INTREPID3_MTP_LINE, 0x0500},
            
            {INTREPID3_330, 0x0600},
        };

        internal static bool IsRootObject(string type)
        {
            return type == INTREPID3;
        }

        internal static bool IsRelayDeviceObject(string type)
        {
            return type == INTREPID3_RMODULE16 || type == INTREPID3_RMODULE8;
        }

        internal static bool IsDeviceObject(string type)
        {
            return type == INTREPID3_PM || type == INTREPID3_MTP || type == INTREPID3_330 || type == INTREPID3_RMODULE8 ||
                   type == INTREPID3_RMODULE16 || type == INTREPID3_AMODULE;
        }

        /// <summary>
        /// Returns an empty string for an unknown code. For a shared code, it returns whichever
        /// matching entry the dictionary enumerates first.
        /// </summary>
        public static string GetTypeByPollCmd(ushort cmd)
        {
            if (!_typeToPollType.ContainsValue(cmd))
            {
                return string.Empty;
            }

            try
            {
                return _typeToPollType.First(x => x.Value == cmd).Key;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Throws ArgumentException, with the resource message, for a type that is not in the poll
        /// map.
        /// </summary>
        public static ushort GetPollCmdByType(string type)
        {
            if (!_typeToPollType.ContainsKey(type))
            {
                throw new ArgumentException(Resources.UnknownPollType);
            }

            return _typeToPollType[type];
        }

        public static List<string> GetChildTypes(string parentType)
        {
            List<string> childTypesList;
            // For a known parent, the stored list itself is returned rather than a copy. Changing
            // it changes the map.
            return _childTypes.TryGetValue(parentType, out childTypesList) ? childTypesList : new List<string>();
        }

        private static bool getParentType(string childId, out string parentType)
        {
            if (!_parentTypes.TryGetValue(childId, out parentType))
            {
                parentType = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Drops the last dotted segment. For example, "1.2.3" gives "1.2", while an id with no dot
        /// returns false.
        /// </summary>
        private static bool getParentId(string childId, out string parentId)
        {
            parentId = null;
            string[] strings = childId.Split(_separatorChar);
            if (strings.Length < 2)
            {
                return false;
            }
            parentId = string.Join(_separatorString, strings, 0, strings.Length - 1);
            return true;
        }

        /// <summary>
        /// User data bytes 2..7 become a 12-digit hex physical address. Bytes from index 8 up to,
        /// but not including, the last byte become the name. With 20 data bytes, the name is bytes
        /// 8..18 (11 characters). At least 9 data bytes are needed.
        /// </summary>
        internal static Dictionary<string, object> GetDeviceInfo(IntrepidPacket packet)
        {
            var deviceInfo = new Dictionary<string, object>();
            deviceInfo.Add("_address", packet.PacketSource);
            deviceInfo.Add("_physical_address",
                string.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}", packet.PacketUserData[2],
                    packet.PacketUserData[3], packet.PacketUserData[4], packet.PacketUserData[5], packet.PacketUserData[6],
                    packet.PacketUserData[7]));
            string name = System.Text.Encoding.ASCII.GetString(packet.PacketUserData.ToArray(), 8,
                packet.PacketUserData.Count - 9);
            deviceInfo.Add("name", name);
            deviceInfo.Add("_device_name", name);
            return deviceInfo;
        }

        /// <summary>
        /// Writes the same fields as GetDeviceInfo, with the same byte layout, into the message.
        /// </summary>
        internal static void InjectDeviceInfo(IntrepidPacket packet, ITV.Misc.Msg msg)
        {
            msg.SetParamInt("_address", packet.PacketSource);
            msg.SetParam("_physical_address",
                string.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}", packet.PacketUserData[2],
                    packet.PacketUserData[3], packet.PacketUserData[4], packet.PacketUserData[5], packet.PacketUserData[6],
                    packet.PacketUserData[7]));
            string name = System.Text.Encoding.ASCII.GetString(packet.PacketUserData.ToArray(), 8,
                packet.PacketUserData.Count - 9);
            msg.SetParam("name", name);
            msg.SetParam("_device_name", name);
        }

        /// <summary>
        /// Tries parentId.1 through parentId.999 for this type and skips ids that are stored or
        /// pending in tempObjects. If "1.2.1" is taken, it returns "1.2.2". When all are taken, it
        /// returns an empty string.
        /// </summary>
        internal static string GetNextFreeId(Dictionary<KeyValuePair<string, string>, IntrepidBaseObj> storage, List<KeyValuePair<string, string>> tempObjects, string objType, string parentId)
        {
            for (int i = 1; i < 1000; i++)
            {
                string newId = string.Format("{0}.{1}", parentId, i);
                var key = new KeyValuePair<string, string>(objType, newId);
                if (!storage.ContainsKey(key) && !tempObjects.Contains(key))
                {
                    return newId;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Succeeds only when both the type has a parent and the id has a dot. For example,
        /// (INTREPID3_PM_CS, "1.2.3") gives (INTREPID3_PM_LINE, "1.2").
        /// </summary>
        internal static bool GetParentObject(KeyValuePair<string, string> child, out KeyValuePair<string, string> parentObject)
        {
            string parentId;
            string parentType;
            if (getParentType(child.Key, out parentType) && getParentId(child.Value, out parentId))
            {
                parentObject = new KeyValuePair<string, string>(parentType, parentId);
                return true;
            }
            parentObject = new KeyValuePair<string, string>();
            return false;
        }
    }
}
