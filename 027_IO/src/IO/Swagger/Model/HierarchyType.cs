using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines HierarchyType
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum HierarchyType 
    {
        /// <summary>
        /// Enum Intern for Intern
        /// </summary>
        [EnumMember(Value = "Intern")]
        Intern = 1,
        /// <summary>
        /// Enum Extern for Extern
        /// </summary>
        [EnumMember(Value = "Extern")]
        Extern = 2,
        [EnumMember(Value = "TimeAttendance")]
        TimeAttendance = 3
    }
}
