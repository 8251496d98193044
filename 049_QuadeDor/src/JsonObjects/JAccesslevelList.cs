using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuadeDor.JsonObjects
{
    class JAccesslevelList
    {
        /// <summary>
        /// JSON key "Accesslevels" binds to the property named AccessLevels. The JSON name is what
        /// must match.
        /// </summary>
        [JsonProperty(PropertyName="Accesslevels")]
        public AccessLevelField AccessLevels { get; set; }

        internal class AccessLevelField
        {
            [JsonProperty("Accesslevel")]
            public List<AccessLevelData> Container { get; private set; }
        }

        internal class AccessLevelData
        {
            public string Name { get; set; }

            public string LID { get; set; }
        }
    }
}
