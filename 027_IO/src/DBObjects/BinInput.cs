/*
 * Holds a BinInput record filled from JSON through its marked properties. The base class's
 * abstract UID and ID keys resolve to BinInputUID and BinInputID.
 */
using Newtonsoft.Json;

namespace DBObjects
{
    /// <summary>
    /// Представляет объект БД типа BinInput
    /// </summary>
    internal sealed class BinInput : DBObject
    {
        #region properties
        [JsonProperty]
        internal int BinInputID { get; set; }
        [JsonProperty]
        internal string BinInputUID { get; set; }
        internal override string UID
        {
            get { return BinInputUID; }
        }
        internal override int ID
        {
            get { return BinInputID; }
        }
        #endregion
    }
}
