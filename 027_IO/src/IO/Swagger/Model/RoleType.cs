using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines RoleType
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum RoleType 
    {
        /// <summary>
        /// Enum Admin for Admin
        /// </summary>
        [EnumMember(Value = "Admin")]
        Admin = 1,
        /// <summary>
        /// Enum Supervisor for Supervisor
        /// </summary>
        [EnumMember(Value = "Supervisor")]
        Supervisor = 2,
        /// <summary>
        /// Enum EmployeeSelfService for EmployeeSelfService
        /// </summary>
        [EnumMember(Value = "EmployeeSelfService")]
        EmployeeSelfService = 3,
        /// <summary>
        /// Enum System for System
        /// </summary>
        [EnumMember(Value = "System")]
        System = 4,
        /// <summary>
        /// Enum Category for Category
        /// </summary>
        [EnumMember(Value = "Category")]
        Category = 5
    }
}
