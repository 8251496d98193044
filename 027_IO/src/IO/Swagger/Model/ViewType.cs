using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Gets or Sets ViewType
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ViewType
    {
        /// <summary>
        /// Enum Person for value: Person
        /// </summary>
        [EnumMember(Value = "Person")]
        Person = 1,

        /// <summary>
        /// Enum ChangePerson for value: ChangePerson
        /// </summary>
        [EnumMember(Value = "ChangePerson")]
        ChangePerson = 2,

        /// <summary>
        /// Enum RollCall for value: RollCall
        /// </summary>
        [EnumMember(Value = "RollCall")]
        RollCall = 3
    }
}
