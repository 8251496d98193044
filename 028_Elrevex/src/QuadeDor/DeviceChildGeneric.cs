/*
 * Sets the Elrevex device and sub-device ids from a config object of type T, carried as base64
 * JSON in the api_data parameter. Subclasses only choose which config fields become the two ids.
 */
using CfgObjects;
using ITV.Misc;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;

namespace QuadeDor
{
    /// <summary>
    /// Child device whose Elrevex ids come from a JSON config object of type T.
    /// </summary>
    abstract class DeviceChildGeneric<T> : DeviceChildBase where T : LNLDeviceBaseCfg
    {
        abstract protected int getDeviceID(T cfgObject);
        abstract protected int getSubDeviceID(T cfgObject);

        internal DeviceChildGeneric(Msg prms) : base(prms)
        {
        }

        protected override void updateElrevexIDs(Msg message)
        {
            // The text is decoded with the system default encoding. Blank text after decoding
            // resets both ids to 0 rather than keeping the old ones.
            string jsonText = Encoding.Default.GetString(Convert.FromBase64String(message.GetParam("api_data")));
            if (string.IsNullOrWhiteSpace(jsonText))
            {
                ElrevexDeviceID = 0;
                ElrevexSubDeviceID = 0;
                return;
            }
            JsonSerializer serializer = new JsonSerializer { Formatting = Formatting.Indented };
            using (var sr = new StringReader(jsonText))
            {
                // A JSON null, or a value that is not a T, leaves cfgObject null, which also gives
                // ids of 0.
                T cfgObject = serializer.Deserialize(sr, typeof(T)) as T;
                ElrevexDeviceID = cfgObject == null ? 0 : getDeviceID(cfgObject);
                ElrevexSubDeviceID = cfgObject == null ? 0 : getSubDeviceID(cfgObject);
            }
        }
    }
}
