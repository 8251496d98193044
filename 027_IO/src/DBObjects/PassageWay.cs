/*
 * Holds a passageway record read from JSON. The base keys UID and ID resolve to PassagewayUID and
 * PassagewayID, so it can be handled like the other DBObject types.
 */
using Newtonsoft.Json;

namespace DBObjects
{
    /// <summary>
    /// Представляет объект БД типа PassageWay
    /// </summary>
    internal sealed class PassageWay : DBObject
    {
        #region properties
        [JsonProperty]
        internal int PassagewayID { get; set; }
        [JsonProperty]
        internal string PassagewayUID { get; set; }
        internal override string UID
        {
            get { return PassagewayUID; }
        }
        internal override int ID
        {
            get { return PassagewayID; }
        }
        #endregion
    }
}
