/*
 * Provides BACnet read helpers: turning a parameter name into a property reference, fetching a
 * device's object list, and reading a per-object-type set of properties for one object.
 * ReadPropertyForDevice asks BacnetPropertyCollector which properties to request and passes the
 * raw replies to TorbeniaToIntellectParamConverter, which turns them into name/value pairs.
 * Failures are absorbed rather than thrown: the object-list read gives null and the property read
 * gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO.Bacnet;
using System.Linq;
using QuadeDor.torbenia_run.Utils;

namespace QuadeDor.torbenia_run.BacnetLibrary
{
    internal static class BacnetHelper
    {
        // Internal
        internal static BacnetPropertyReference GetPropertyForIntellectParam(string intellectParam)
        {
            uint mainPropNum;
            // The numbered names carry their property number in the suffix, so "param_517" splits
            // on '_' to "517" and yields 517. The named cases map to standard BACnet property ids.
            // Any other string, including null, falls to default and throws.
            switch (intellectParam)
            {
                case "param_512":
                case "param_513":
                case "param_514":
                case "param_515":
                case "param_516":
                case "param_517":
                case "param_518":
                case "param_519":
                case "param_520":
                case "param_521":
                case "param_522":
                    mainPropNum = uint.Parse(intellectParam.Split('_')[1]);
                    break;
                case "present_value":
                    mainPropNum = (int)BacnetPropertyIds.PROP_PRESENT_VALUE;
                    break;
                case "out_of_serv":
                    mainPropNum = (int)BacnetPropertyIds.PROP_OUT_OF_SERVICE;
                    break;
                case "program_change":
                    mainPropNum = (int)BacnetPropertyIds.PROP_PROGRAM_CHANGE;
                    break;
                default:
                    throw new Exception("Unknow intellect param to convert");
            }
           // uint.MaxValue is the same array index that BacnetPropertyCollector puts on every
           // reference it builds.
           return new BacnetPropertyReference(mainPropNum, uint.MaxValue);
        }

        // BacnetClient utility
        internal static List<BacnetObjectId> GetIntellectEquipmentObjects(BacnetClient client, BacnetAddress address,
            uint deviceId, BacnetAddress destination, byte hopCount)
        {
            if (client == null)
            {
                return null;
            }

            IList<BacnetValue> rez;
            try
            {
                // Reads the object list property of the device object itself. A false result and
                // any exception both end in null, with the device id logged.
                var readResult = client.ReadPropertyRequest(address, new BacnetObjectId(BacnetObjectTypes.OBJECT_DEVICE, deviceId),
                      BacnetPropertyIds.PROP_OBJECT_LIST, destination, hopCount, out rez);
                if (!readResult)
                {
                    Log.Error("Can't perform ReadPropertyRequest for device id {0}", deviceId);
                    return null;
                }
            }
            catch (Exception exc)
            {
                Log.Error("Caugth exeption during GetIntellectEquipmentObjects with device id {0}: {1}", deviceId, exc.ToString());
                return null;
            }
            // Each returned value is cast to BacnetObjectId outside the try block, so a value of
            // another type throws to the caller.
            return rez.Select(v => v.Value).Cast<BacnetObjectId>().ToList();
        }
        internal static List<KeyValuePair<string, string>> ReadPropertyForDevice(BacnetClient bacnetClient, BacnetAddress adr,
            BacnetObjectId objectId, BacnetAddress destination, byte hopCount)
        {
            var lst = new List<KeyValuePair<string, string>>();
            // props is null when the object type has no entry in the collector's map.
            var props = BacnetPropertyCollector.GetPropertyForDevice(objectId);
            IList<BacnetReadAccessResult> results;
            try
            {
                // A null client, a false result and any exception all return the empty list
                // created above, never null, so callers can iterate without a check.
                var readResult = bacnetClient.ReadPropertyMultipleRequest(adr, objectId, props, destination, hopCount, out results);
                if (!readResult)
                {
                    return lst;
                }
            }
            catch (Exception)
            {
                return lst;
            }
            lst = TorbeniaToIntellectParamConverter.GetIntellectParams(results);
            return lst;
        }
    }
}
