using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines OperationalModes
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum OperationalModes 
    {
        /// <summary>
        /// Enum Whitelist for Whitelist
        /// </summary>
        [EnumMember(Value = "Whitelist")]
        Whitelist = 1,
        /// <summary>
        /// Enum CardLink for CardLink
        /// </summary>
        [EnumMember(Value = "CardLink")]
        CardLink = 2,
        /// <summary>
        /// Enum Intervention for Intervention
        /// </summary>
        [EnumMember(Value = "Intervention")]
        Intervention = 3,
        /// <summary>
        /// Enum Oss for Oss
        /// </summary>
        [EnumMember(Value = "Oss")]
        Oss = 4
    }
}
