/*
 * Maps a BACnet object type name to the SourceType string that Program.createChild turns into a
 * node class.
 */
using System.Collections.Generic;
using System.IO.Bacnet;

namespace QuadeDor.torbenia_run
{
    abstract class TorbeniaToIntellectObjectConverter
    {
        private static Dictionary<string, string> _objectMap;

        static TorbeniaToIntellectObjectConverter()
        {
            fillObjectMap();
        }

        private static void fillObjectMap()
        {
            // Keys are the names that objectId.type.ToString() gives, matched case-sensitively;
            // seven types are mapped, and no BACnet type yields TORBENIA_PANEL or TORBENIA_RULE.
            _objectMap = new Dictionary<string, string>
            {
                {"OBJECT_DEVICE", "TORBENIA_DEVICE"},
                {"OBJECT_BINARY_INPUT", "TORBENIA_BIN_INPUT"},
                {"OBJECT_BINARY_OUTPUT", "TORBENIA_BIN_OUTPUT"},
                {"OBJECT_BINARY_VALUE", "TORBENIA_BIN_VALUE"},
                {"OBJECT_ANALOG_VALUE", "TORBENIA_AN_VALUE"},
                {"OBJECT_INTEGER_VALUE", "TORBENIA_INT_VALUE"},
                {"OBJECT_PROGRAM", "TORBENIA_PROGRAM"}
            };
        }

        internal static string GetIntellectObjectType(string bacnetType)
        {
            string intelObj;
            var result = _objectMap.TryGetValue(bacnetType, out intelObj);
            // Unmapped names give null rather than throwing.
            return result == false ? null : intelObj;
        }

        /// <summary>
        /// For example, an OBJECT_ANALOG_VALUE id gives TORBENIA_AN_VALUE.
        /// </summary>
        internal static string GetIntellectObjectType(BacnetObjectId objectId)
        {
            return GetIntellectObjectType(objectId.type.ToString());
        }
    }
}
