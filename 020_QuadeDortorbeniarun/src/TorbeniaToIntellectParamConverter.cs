/*
 * Turns the reply of a BACnet read of one object's properties into a list of name and text pairs
 * that use TorbeniaParam names. Properties with no entry in the map are skipped, and each kept
 * property becomes one pair in reply order. The static constructor builds the map once, before
 * first use.
 */
using System.Collections.Generic;
using System.IO.Bacnet;
using System.Linq;

namespace QuadeDor.torbenia_run
{
    static class TorbeniaToIntellectParamConverter
    {
        /// <summary>
        /// Keys are BacnetPropertyIds names as ToString gives them, compared with
        /// property.property.ToString() of each reply value.
        /// </summary>
        private static Dictionary<string, string> _paramMap;

        static TorbeniaToIntellectParamConverter()
        {
            fillParamMap();
        }

        /// <summary>
        /// Returns an empty list, never null.
        /// </summary>
        internal static List<KeyValuePair<string, string>> GetIntellectParams(IList<BacnetReadAccessResult> bacnetParams)
        {
            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();

            // Only a reply for exactly one object is converted; a null reply or one covering
            // several objects yields an empty list.
            if (bacnetParams == null || bacnetParams.Count != 1)
            {
                return result;
            }

            BacnetReadAccessResult paramsResult = bacnetParams[0];

            foreach (var property in paramsResult.values.Where(p => _paramMap.ContainsKey(p.property.ToString())))
            {
                object value = null;
                BacnetValue[] propValues;
                // Several values stay together as one object array; a single value is unwrapped to
                // its raw Value.
                if (property.value != null)
                {
                    propValues = new BacnetValue[property.value.Count];
                    property.value.CopyTo(propValues, 0);
                    var length = propValues.Length;
                    if (length > 1)
                    {
                        var valueArray = new object[length];
                        System.Array.Copy(propValues, valueArray, length);
                        value = valueArray;
                    }
                    else
                    {
                        value = propValues[0].Value;
                    }
                }
                else
                {
                    propValues = new BacnetValue[]{};
                }
                
                // The indexer lookup cannot miss, since the Where filter kept only mapped
                // properties.
                var propertyName = _paramMap[property.property.ToString()];
                // When the value is null, the text is empty.
                var propertyValue = value != null ? value.ToString() : string.Empty;
                
                // The result is a list, not a dictionary, so a property repeated in the reply
                // gives repeated pairs; a single out-of-service value of true becomes the pair
                // out_of_serv and True.
                result.Add(new KeyValuePair<string, string>(propertyName, propertyValue));
            }

            return result;
        }

        private static void fillParamMap()
        {
            // An enum value with no named member formats as its digits under ToString, so the 512
            // to 522 keys match only while BacnetPropertyIds names no member with those values.
            _paramMap = new Dictionary<string, string>
            {
                {BacnetPropertyIds.PROP_OBJECT_IDENTIFIER.ToString(), TorbeniaParam.DEVICE_ID},
                {BacnetPropertyIds.PROP_OBJECT_NAME.ToString(), TorbeniaParam.DEVICE_NAME},
                {BacnetPropertyIds.PROP_SYSTEM_STATUS.ToString(), TorbeniaParam.SYS_STATUS},
                {BacnetPropertyIds.PROP_VENDOR_NAME.ToString(), TorbeniaParam.VENDOR_NAME},
                {BacnetPropertyIds.PROP_VENDOR_IDENTIFIER.ToString(), TorbeniaParam.VENDOR_ID},
                {BacnetPropertyIds.PROP_MODEL_NAME.ToString(), TorbeniaParam.MODEL_NAME},
                {BacnetPropertyIds.PROP_FIRMWARE_REVISION.ToString(), TorbeniaParam.FIRMWARE_VER},
                {
                    BacnetPropertyIds.PROP_APPLICATION_SOFTWARE_VERSION.ToString(),
                    TorbeniaParam.SOFTWARE_VER
                },
                {BacnetPropertyIds.PROP_PRESENT_VALUE.ToString(), TorbeniaParam.PRESENT_VALUE},
                {BacnetPropertyIds.PROP_STATUS_FLAGS.ToString(), TorbeniaParam.STATUS_FLAGS},
                {BacnetPropertyIds.PROP_EVENT_STATE.ToString(), TorbeniaParam.EVENT_STATE},
                {BacnetPropertyIds.PROP_OUT_OF_SERVICE.ToString(), TorbeniaParam.OUT_OF_SERVICE},
                {BacnetPropertyIds.PROP_POLARITY.ToString(), TorbeniaParam.POLARITY},
                {BacnetPropertyIds.PROP_DEVICE_TYPE.ToString(), TorbeniaParam.DEVICE_TYPE},
                {BacnetPropertyIds.PROP_RELIABILITY.ToString(), TorbeniaParam.RELIABILITY},
                {BacnetPropertyIds.PROP_UNITS.ToString(), TorbeniaParam.UNITS},
                {"512", TorbeniaParam.PARAM_512},
                {"513", TorbeniaParam.PARAM_513},
                {"514", TorbeniaParam.PARAM_514},
                {"515", TorbeniaParam.PARAM_515},
                {"516", TorbeniaParam.PARAM_516},
                {"517", TorbeniaParam.PARAM_517},
                {"518", TorbeniaParam.PARAM_518},
                {"519", TorbeniaParam.PARAM_519},
                {"520", TorbeniaParam.PARAM_520},
                {"521", TorbeniaParam.PARAM_521},
                {"522", TorbeniaParam.PARAM_522}
            };
        }
    }
}
