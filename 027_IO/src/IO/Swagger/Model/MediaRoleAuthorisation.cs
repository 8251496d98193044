using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines MediaRoleAuthorisation
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MediaRoleAuthorisation 
    {
        /// <summary>
        /// Enum All for All
        /// </summary>
        [EnumMember(Value = "All")]
        All = 1,
        /// <summary>
        /// Enum Standard for Standard
        /// </summary>
        [EnumMember(Value = "Standard")]
        Standard = 2,
        /// <summary>
        /// Enum Replacement for Replacement
        /// </summary>
        [EnumMember(Value = "Replacement")]
        Replacement = 3,
        /// <summary>
        /// Enum Visitor for Visitor
        /// </summary>
        [EnumMember(Value = "Visitor")]
        Visitor = 4,
        /// <summary>
        /// Enum Invalid for Invalid
        /// </summary>
        [EnumMember(Value = "Invalid")]
        Invalid = 5
    }
}
