/*
 * Holds a sub-device record read from JSON, with device type, firmware and owning front server
 * number. UID and ID resolve to SubDeviceUID and SubDeviceID.
 */
using Newtonsoft.Json;

namespace DBObjects
{
    /// <summary>
    /// Представляет объект БД типа SubDevice
    /// </summary>
    internal sealed class SubDevice : DBObject
    {
        #region properties
        [JsonProperty]
        internal int SubDeviceID { get; set; }
        [JsonProperty]
        internal string DeviceType { get; set; }
        [JsonProperty]
        internal string Firmware { get; set; }
        [JsonProperty]
        internal int FrontserverNr { get; set; }
        [JsonProperty]
        internal string SubDeviceUID { get; set; }
        internal override string UID
        {
            get { return SubDeviceUID; }
        }
        internal override int ID
        {
            get { return SubDeviceID; }
        }
        #endregion
        public override string ToString()
        {
            // Adds the device type in brackets after the base text, e.g. 3.1 'Gate' [Reader].
            return base.ToString() + " [" + DeviceType + "]";
        }
    }
}
