/*
 * Holds a front server record read from JSON, with network name, IP, server number, a local flag
 * and a foreign key to a message bus host. UID and ID resolve to FrontserverUID and FrontserverID,
 * so code that handles any DBObject can key it.
 */
using Newtonsoft.Json;

namespace DBObjects
{
    /// <summary>
    /// Представляет объект БД типа Frontserver
    /// </summary>
    internal sealed class Frontserver : DBObject
    {
        #region properties
        [JsonProperty]
        internal int FrontserverID { get; set; }
        [JsonProperty]
        internal string Netname { get; set; }
        [JsonProperty]
        internal string IP { get; set; }
        [JsonProperty]
        internal int FrontserverNr { get; set; }
        [JsonProperty]
        internal bool IsLocal { get; set; }
        [JsonProperty]
        internal int MessageBusHostFK { get; set; }
        [JsonProperty]
        internal string FrontserverUID { get; set; }
        internal override string UID
        {
            get { return FrontserverUID; }
        }
        internal override int ID
        {
            get { return FrontserverID; }
        }
        #endregion
    }
}
