/*
 * Holds a registration unit record read from JSON and tied to a front server through
 * FrontserverNr. The base keys UID and ID resolve to RegistrationUnitUID and RegistrationUnitID.
 */
using Newtonsoft.Json;

namespace DBObjects
{
    /// <summary>
    /// Представляет объект БД типа RegistrationUnit
    /// </summary>
    internal sealed class RegistrationUnit : DBObject
    {
        #region properties
        [JsonProperty]
        internal int RegistrationUnitID { get; set; }
        [JsonProperty]
        internal int FrontserverNr { get; set; }
        [JsonProperty]
        internal string RegistrationUnitUID { get; set; }
        internal override string UID
        {
            get { return RegistrationUnitUID; }
        }
        internal override int ID
        {
            get { return RegistrationUnitID; }
        }
        #endregion
    }
}
