/*
 * Holds a Substat record read from JSON, with device type, firmware, front server number and
 * foreign keys to an access domain and a periphery hierarchy. The base keys UID and ID resolve to
 * SubstatUID and SubstatID.
 */
using Newtonsoft.Json;

namespace DBObjects
{
    /// <summary>
    /// Представляет объект БД типа Substat
    /// </summary>
    internal sealed class Substat : DBObject
    {
        #region properties
        [JsonProperty]
        internal int SubstatID { get; set; }
        [JsonProperty]
        internal string DeviceType { get; set; }
        [JsonProperty]
        internal string Firmware { get; set; }
        [JsonProperty]
        internal int AccessDomainFK { get; set; }
        [JsonProperty]
        internal int FrontserverNr { get; set; }
        [JsonProperty]
        internal int PeripheryHierarchyFK { get; set; }
        [JsonProperty]
        internal string SubstatUID { get; set; }
        internal override string UID
        {
            get { return SubstatUID; }
        }
        internal override int ID
        {
            get { return SubstatID; }
        }
        #endregion
    }
}
