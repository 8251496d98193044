using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines DataFormat
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DataFormat
    {
        /// <summary>
        /// Unspecific or no format for this field
        /// </summary>
        [EnumMember(Value = "Unspecific")]
        Unspecific = 1,
        /// <summary>
        /// Byte (0..255)
        /// </summary>
        [EnumMember(Value = "Byte")]
        Byte = 2,
        /// <summary>
        /// Signed Integer 8 bit (-128..127)
        /// </summary>
        [EnumMember(Value = "Int8")]
        Int8 = 3,
        /// <summary>
        /// Signed Integer 16 bit (-32.768..32.767)
        /// </summary>
        [EnumMember(Value = "Int16")]
        Int16 = 4,
        /// <summary>
        /// Signed Integer 32 bit (-2.147.483.648..2.147.483.647)
        /// </summary>
        [EnumMember(Value = "Int32")]
        Int32 = 5,
        /// <summary>
        /// Date and Time
        /// </summary>
        [EnumMember(Value = "DateTime")]
        DateTime = 6,
        /// <summary>
        /// Date only, time without meaning
        /// </summary>
        [EnumMember(Value = "Date")]
        Date = 7,
        /// <summary>
        /// Time of the day, date without meaning
        /// </summary>
        [EnumMember(Value = "Time")]
        Time = 8,
        /// <summary>
        /// EMail, email@wwww
        /// </summary>
        [EnumMember(Value = "EMail")]
        EMail = 9
    }

}
