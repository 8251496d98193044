using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines FreeFieldUsageEnum
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum FreeFieldUsageEnum 
    {
        /// <summary>
        /// Enum Person for Person
        /// </summary>
        [EnumMember(Value = "Person")]
        Person = 1,
        /// <summary>
        /// Enum Company for Company
        /// </summary>
        [EnumMember(Value = "Company")]
        Company = 2,
        /// <summary>
        /// Enum Visit for Visit
        /// </summary>
        [EnumMember(Value = "Visit")]
        Visit = 3,
        /// <summary>
        /// Enum VisitorLog for VisitorLog
        /// </summary>
        [EnumMember(Value = "VisitorLog")]
        VisitorLog = 4
    }
}
