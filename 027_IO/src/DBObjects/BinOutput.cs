/*
 * Holds a BinOutput record read from JSON. Its own key properties, BinOutputUID and BinOutputID,
 * are returned through the base class's UID and ID, so generic DBObject code can key it.
 */
using Newtonsoft.Json;

namespace DBObjects
{
    /// <summary>
    /// Представляет объект БД типа BinOutput
    /// </summary>
    internal sealed class BinOutput : DBObject
    {
        #region properties
        [JsonProperty]
        internal int BinOutputID { get; set; }
        [JsonProperty]
        internal string BinOutputUID { get; set; }
        internal override string UID
        {
            get { return BinOutputUID; }
        }
        internal override int ID
        {
            get { return BinOutputID; }
        }
        #endregion
    }
}
