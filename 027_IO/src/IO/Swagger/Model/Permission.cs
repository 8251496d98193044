using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines Permission
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum Permission 
    {
        /// <summary>
        /// Enum None for None
        /// </summary>
        [EnumMember(Value = "None")]
        None = 1,
        /// <summary>
        /// Enum ReadOnly for ReadOnly
        /// </summary>
        [EnumMember(Value = "ReadOnly")]
        ReadOnly = 2,
        /// <summary>
        /// Enum Full for Full
        /// </summary>
        [EnumMember(Value = "Full")]
        Full = 3
    }
}
