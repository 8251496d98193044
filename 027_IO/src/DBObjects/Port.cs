/*
 * Holds an Ethernet port record read from JSON, tied to a front server by FrontserverNr and
 * described by port type, IP, device name and port number. The base keys UID and ID resolve to
 * PortUID and PortID.
 */
using Newtonsoft.Json;

namespace DBObjects
{
    /// <summary>
    /// Представляет объект БД типа EthernetPort
    /// </summary>
    internal sealed class Port : DBObject
    {
        #region properties
        [JsonProperty]
        internal int PortID { get; set; }
        [JsonProperty]
        internal int FrontserverNr { get; set; }
        [JsonProperty]
        internal string Porttype { get; set; }
        [JsonProperty]
        internal string IP { get; set; }
        [JsonProperty]
        internal string Devicename { get; set; }
        [JsonProperty]
        internal int EthernetPortNr { get; set; }
        [JsonProperty]
        internal string PortUID { get; set; }
        internal override string UID
        {
            get { return PortUID; }
        }
        internal override int ID
        {
            get { return PortID; }
        }
        #endregion
    }
}
