using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines PeripheryOrderBy
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PeripheryOrderBy 
    {
        /// <summary>
        /// Enum None for None
        /// </summary>
        [EnumMember(Value = "None")]
        None = 1,
        /// <summary>
        /// Enum DeviceNameAscending for DeviceNameAscending
        /// </summary>
        [EnumMember(Value = "DeviceNameAscending")]
        DeviceNameAscending = 2,
        /// <summary>
        /// Enum DeviceNameDescending for DeviceNameDescending
        /// </summary>
        [EnumMember(Value = "DeviceNameDescending")]
        DeviceNameDescending = 3,
        /// <summary>
        /// Enum DeviceAddressAscending for DeviceAddressAscending
        /// </summary>
        [EnumMember(Value = "DeviceAddressAscending")]
        DeviceAddressAscending = 4,
        /// <summary>
        /// Enum DeviceAddressDescending for DeviceAddressDescending
        /// </summary>
        [EnumMember(Value = "DeviceAddressDescending")]
        DeviceAddressDescending = 5
    }
}
