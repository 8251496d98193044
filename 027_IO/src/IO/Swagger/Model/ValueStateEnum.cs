using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Gets or Sets ValueStateEnum
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ValueStateEnum
    {
        /// <summary>
        /// Enum NotSet for value: NotSet
        /// </summary>
        [EnumMember(Value = "NotSet")]
        NotSet = 1,

        /// <summary>
        /// Enum Ok for value: Ok
        /// </summary>
        [EnumMember(Value = "Ok")]
        Ok = 2,

        /// <summary>
        /// Enum NotOk for value: NotOk
        /// </summary>
        [EnumMember(Value = "NotOk")]
        NotOk = 3
    }
}
