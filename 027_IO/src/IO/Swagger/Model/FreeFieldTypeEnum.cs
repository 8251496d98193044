using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines FreeFieldTypeEnum
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum FreeFieldTypeEnum 
    {
        /// <summary>
        /// Enum Alphanumeric for Alphanumeric
        /// </summary>
        [EnumMember(Value = "Alphanumeric")]
        Alphanumeric = 1,
        /// <summary>
        /// Enum ValueList for ValueList
        /// </summary>
        [EnumMember(Value = "ValueList")]
        ValueList = 2,
        /// <summary>
        /// Enum Combo for Combo
        /// </summary>
        [EnumMember(Value = "Combo")]
        Combo = 3,
        /// <summary>
        /// Enum Numeric for Numeric
        /// </summary>
        [EnumMember(Value = "Numeric")]
        Numeric = 4,
        /// <summary>
        /// Enum Boolean for Boolean
        /// </summary>
        [EnumMember(Value = "Boolean")]
        Boolean = 5,
        /// <summary>
        /// Enum DateTime for DateTime
        /// </summary>
        [EnumMember(Value = "DateTime")]
        DateTime = 6,
        /// <summary>
        /// Enum Date for Date
        /// </summary>
        [EnumMember(Value = "Date")]
        Date = 7,
        /// <summary>
        /// Enum Time for Time
        /// </summary>
        [EnumMember(Value = "Time")]
        Time = 8
    }
}
