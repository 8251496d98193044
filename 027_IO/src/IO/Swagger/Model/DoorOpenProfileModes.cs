using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines DoorOpenProfileModes
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DoorOpenProfileModes
    {
        /// <summary>
        /// Enum None for value: None
        /// </summary>
        [EnumMember(Value = "None")]
        None = 1,
        /// <summary>
        /// All persons may open this Door
        /// </summary>
        [EnumMember(Value = "All")]
        All = 2,
        /// <summary>
        /// Only persons listed here may open this Door
        /// </summary>
        [EnumMember(Value = "Personal")]
        Personal = 3
    }

}
