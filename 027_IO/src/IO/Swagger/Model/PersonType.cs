using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines PersonType
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PersonType 
    {
        /// <summary>
        /// Enum All for All
        /// </summary>
        [EnumMember(Value = "All")]
        All = 1,
        /// <summary>
        /// Enum Employee for Employee
        /// </summary>
        [EnumMember(Value = "Employee")]
        Employee = 2,
        /// <summary>
        /// Enum Visitor for Visitor
        /// </summary>
        [EnumMember(Value = "Visitor")]
        Visitor = 3,
        /// <summary>
        /// Enum Contractor for Contractor
        /// </summary>
        [EnumMember(Value = "Contractor")]
        Contractor = 4
    }
}
