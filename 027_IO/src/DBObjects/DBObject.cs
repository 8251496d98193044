/*
 * Abstract base for the device records read from JSON. It carries the name, device address and
 * active flag, and each subclass maps the abstract UID and ID to its own key properties.
 */
using Newtonsoft.Json;

namespace DBObjects
{
    /// <summary>
    /// Базовый класс для всех объектов БД
    /// </summary>
    internal abstract class DBObject
    {
        #region properties
        [JsonProperty]
        internal string Name { get; set; }
        [JsonProperty]
        internal string DeviceAddress { get; set; }
        [JsonProperty]
        internal bool ActiveFlag { get; set; }
        internal abstract string UID { get; }
        internal abstract int ID { get; }
        public override string ToString()
        {
            // Address first, then the name in single quotes, e.g. address 3.1 and name Gate give
            // 3.1 'Gate'; a null part becomes empty text.
            return DeviceAddress + " '" + Name + "'";
        }
        #endregion
    }
}
