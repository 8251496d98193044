/*
 * Holds a fixed table of which BACnet properties to request for each object type, keyed by a type
 * name string. The static constructor fills the table once, before any member is used.
 * GetPropertyForDevice looks up the key that TorbeniaToIntellectObjectConverter derives from an
 * object id. BacnetHelper.ReadPropertyForDevice passes the returned array straight into a
 * read-property-multiple request.
 */
using System.Collections.Generic;
using System.IO.Bacnet;

namespace QuadeDor.torbenia_run.BacnetLibrary
{
    internal static class BacnetPropertyCollector
    {
        // Fields
        private static Dictionary<string, BacnetPropertyReference[]> _propertyMap;

        // Constructor
        static BacnetPropertyCollector()
        {
            // Runs once before the class is first used, so the map is always populated when
            // GetPropertyForDevice runs. An exception here, such as a duplicate key, makes every
            // later use of the class fail with a TypeInitializationException.
            fillPropertyMap();
        }

        internal static BacnetPropertyReference[] GetPropertyForDevice(BacnetObjectId objectId)
        {
            // The type key comes from the converter. A key with no entry here, meaning any type
            // outside the seven listed below, yields null rather than an empty array.
            var type = TorbeniaToIntellectObjectConverter.GetIntellectObjectType(objectId);
            BacnetPropertyReference[] props;
            // The same array instance is returned on every call for a type, so a caller that
            // changes its elements changes what later requests for that type ask for.
            return _propertyMap.TryGetValue(type, out props) 
                ? props 
                : null;
        }
        private static void fillPropertyMap()
        {
            // Keys must be unique: Dictionary.Add throws on a repeated key, and that would happen
            // inside the static constructor.
            _propertyMap = new Dictionary<string, BacnetPropertyReference[]>();
            // Analog values request eight properties, ending with units.
            _propertyMap.Add("TORBENIA_AN_VALUE", new[]
            {
                    getProperty(BacnetPropertyIds.PROP_OBJECT_NAME),
                    getProperty(BacnetPropertyIds.PROP_DESCRIPTION),
                    getProperty(BacnetPropertyIds.PROP_PRESENT_VALUE),
                    getProperty(BacnetPropertyIds.PROP_STATUS_FLAGS),
                    getProperty(BacnetPropertyIds.PROP_EVENT_STATE),
                    getProperty(BacnetPropertyIds.PROP_RELIABILITY),
                    getProperty(BacnetPropertyIds.PROP_OUT_OF_SERVICE),
                    getProperty(BacnetPropertyIds.PROP_UNITS)
                });
            // Binary inputs add device type and the inactive and active texts to the common status
            // set, plus numbered properties 512 to 517. Numbers from 512 up lie in the range the
            // BACnet standard leaves for vendor-specific properties.
            _propertyMap.Add("TORBENIA_BIN_INPUT", new[]
            {
                    getProperty(BacnetPropertyIds.PROP_OBJECT_NAME),
                    getProperty(BacnetPropertyIds.PROP_DEVICE_TYPE),
                    getProperty(BacnetPropertyIds.PROP_DESCRIPTION),
                    getProperty(BacnetPropertyIds.PROP_PRESENT_VALUE),
                    getProperty(BacnetPropertyIds.PROP_STATUS_FLAGS),
                    getProperty(BacnetPropertyIds.PROP_EVENT_STATE),
                    getProperty(BacnetPropertyIds.PROP_RELIABILITY),
                    getProperty(BacnetPropertyIds.PROP_OUT_OF_SERVICE),
                    getProperty(BacnetPropertyIds.PROP_INACTIVE_TEXT),
                    getProperty(BacnetPropertyIds.PROP_ACTIVE_TEXT),
                    getProperty(512),
                    getProperty(513),
                    getProperty(514),
                    getProperty(515),
                    getProperty(516),
                    getProperty(517)
                });
            // Binary outputs request the same named properties as binary inputs, but only numbered
            // properties 519 and 520.
            _propertyMap.Add("TORBENIA_BIN_OUTPUT", new[]
            {
                    getProperty(BacnetPropertyIds.PROP_OBJECT_NAME),
                    getProperty(BacnetPropertyIds.PROP_DEVICE_TYPE),
                    getProperty(BacnetPropertyIds.PROP_DESCRIPTION),
                    getProperty(BacnetPropertyIds.PROP_PRESENT_VALUE),
                    getProperty(BacnetPropertyIds.PROP_STATUS_FLAGS),
                    getProperty(BacnetPropertyIds.PROP_EVENT_STATE),
                    getProperty(BacnetPropertyIds.PROP_RELIABILITY),
                    getProperty(BacnetPropertyIds.PROP_OUT_OF_SERVICE),
                    getProperty(BacnetPropertyIds.PROP_INACTIVE_TEXT),
                    getProperty(BacnetPropertyIds.PROP_ACTIVE_TEXT),
                    getProperty(519),
                    getProperty(520)
                });
            // Binary values carry neither device type nor any numbered property.
            _propertyMap.Add("TORBENIA_BIN_VALUE", new[]
            {
                    getProperty(BacnetPropertyIds.PROP_OBJECT_NAME),
                    getProperty(BacnetPropertyIds.PROP_DESCRIPTION),
                    getProperty(BacnetPropertyIds.PROP_PRESENT_VALUE),
                    getProperty(BacnetPropertyIds.PROP_STATUS_FLAGS),
                    getProperty(BacnetPropertyIds.PROP_EVENT_STATE),
                    getProperty(BacnetPropertyIds.PROP_RELIABILITY),
                    getProperty(BacnetPropertyIds.PROP_OUT_OF_SERVICE),
                    getProperty(BacnetPropertyIds.PROP_INACTIVE_TEXT),
                    getProperty(BacnetPropertyIds.PROP_ACTIVE_TEXT)
                });
            // The device entry is the longest list: identity, vendor and firmware data, protocol
            // and APDU settings, local date and time, retry and frame settings, description and
            // location. These are followed by numbered properties 534 to 538, 523, 525 to 533 and
            // 542, in that order.
            _propertyMap.Add("TORBENIA_DEVICE", new[]
            {
                    getProperty(BacnetPropertyIds.PROP_OBJECT_NAME),
                    getProperty(BacnetPropertyIds.PROP_SYSTEM_STATUS),
                    getProperty(BacnetPropertyIds.PROP_VENDOR_NAME),
                    getProperty(BacnetPropertyIds.PROP_VENDOR_IDENTIFIER),
                    getProperty(BacnetPropertyIds.PROP_MODEL_NAME),
                    getProperty(BacnetPropertyIds.PROP_FIRMWARE_REVISION),
                    getProperty(BacnetPropertyIds.PROP_APPLICATION_SOFTWARE_VERSION),
                    getProperty(BacnetPropertyIds.PROP_PROTOCOL_SERVICES_SUPPORTED),
                    getProperty(BacnetPropertyIds.PROP_PROTOCOL_OBJECT_TYPES_SUPPORTED),
                    getProperty(BacnetPropertyIds.PROP_MAX_APDU_LENGTH_ACCEPTED),
                    getProperty(BacnetPropertyIds.PROP_SEGMENTATION_SUPPORTED),
                    getProperty(BacnetPropertyIds.PROP_MAX_SEGMENTS_ACCEPTED),
                    getProperty(BacnetPropertyIds.PROP_LOCAL_TIME),
                    getProperty(BacnetPropertyIds.PROP_LOCAL_DATE),
                    getProperty(BacnetPropertyIds.PROP_APDU_SEGMENT_TIMEOUT),
                    getProperty(BacnetPropertyIds.PROP_APDU_TIMEOUT),
                    getProperty(BacnetPropertyIds.PROP_NUMBER_OF_APDU_RETRIES),
                    getProperty(BacnetPropertyIds.PROP_MAX_INFO_FRAMES),
                    getProperty(BacnetPropertyIds.PROP_MAX_MASTER),
                    getProperty(BacnetPropertyIds.PROP_DESCRIPTION),
                    getProperty(BacnetPropertyIds.PROP_LOCATION),
                    getProperty(534),
                    getProperty(535),
                    getProperty(536),
                    getProperty(537),
                    getProperty(538),
                    getProperty(523),
                    getProperty(525),
                    getProperty(526),
                    getProperty(527),
                    getProperty(528),
                    getProperty(529),
                    getProperty(530),
                    getProperty(531),
                    getProperty(532),
                    getProperty(533),
                    getProperty(542)
                });
            // Same property list as TORBENIA_AN_VALUE.
            _propertyMap.Add("TORBENIA_INT_VALUE", new[]
            {
                    getProperty(BacnetPropertyIds.PROP_OBJECT_NAME),
                    getProperty(BacnetPropertyIds.PROP_DESCRIPTION),
                    getProperty(BacnetPropertyIds.PROP_PRESENT_VALUE),
                    getProperty(BacnetPropertyIds.PROP_STATUS_FLAGS),
                    getProperty(BacnetPropertyIds.PROP_EVENT_STATE),
                    getProperty(BacnetPropertyIds.PROP_RELIABILITY),
                    getProperty(BacnetPropertyIds.PROP_OUT_OF_SERVICE),
                    getProperty(BacnetPropertyIds.PROP_UNITS)
                });
            // Program objects request program state instead of present value, plus one numbered
            // property, 539.
            _propertyMap.Add("TORBENIA_PROGRAM", new[]
            {
                    getProperty(BacnetPropertyIds.PROP_OBJECT_NAME),
                    getProperty(BacnetPropertyIds.PROP_DEVICE_TYPE),
                    getProperty(BacnetPropertyIds.PROP_DESCRIPTION),
                    getProperty(BacnetPropertyIds.PROP_PROGRAM_STATE),
                    getProperty(BacnetPropertyIds.PROP_STATUS_FLAGS),
                    getProperty(BacnetPropertyIds.PROP_RELIABILITY),
                    getProperty(BacnetPropertyIds.PROP_OUT_OF_SERVICE),
                    getProperty(539)
                });
        }
        /// <summary>
        /// Every reference in the map is built here with uint.MaxValue as its array index.
        /// System.IO.Bacnet uses that value to mean the whole property rather than one array
        /// element.
        /// </summary>
        private static BacnetPropertyReference getProperty(uint propNum)
        {
            return new BacnetPropertyReference(propNum, uint.MaxValue);
        }
        private static BacnetPropertyReference getProperty(BacnetPropertyIds propertyIds)
        {
            // Lets the table mix enum members and raw numbers: the enum value is cast to its
            // number and built by the overload above.
            return getProperty((uint)propertyIds);
        }
    }
}
