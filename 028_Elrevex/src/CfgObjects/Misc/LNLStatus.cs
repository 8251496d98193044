/*
 * Holds a numeric status read from JSON, with a mandatory "Status" key.
 */
using Newtonsoft.Json;

namespace CfgObjects.Misc
{
    public class LNLStatus 
    {
        /// <summary>
        /// Required.Always makes deserialization fail if "Status" is missing or null, even though
        /// the type is nullable.
        /// </summary>
        [JsonProperty("Status", Required = Required.Always)]
        public long? Status { get; set; }
    }
}
