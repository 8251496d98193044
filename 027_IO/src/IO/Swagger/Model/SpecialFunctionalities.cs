using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines SpecialFunctionalities
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SpecialFunctionalities 
    {
        /// <summary>
        /// Enum None for None
        /// </summary>
        [EnumMember(Value = "None")]
        None = 1,
        /// <summary>
        /// Enum InterlockingGroup for InterlockingGroup
        /// </summary>
        [EnumMember(Value = "InterlockingGroup")]
        InterlockingGroup = 2
    }
}
