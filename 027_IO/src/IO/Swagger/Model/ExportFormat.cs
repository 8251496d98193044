using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines ExportFormat
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ExportFormat
    {
        /// <summary>
        /// Enum CSV for value: CSV
        /// </summary>
        [EnumMember(Value = "CSV")]
        CSV = 1,
        /// <summary>
        /// Enum PDF for value: PDF
        /// </summary>
        [EnumMember(Value = "PDF")]
        PDF = 2
    }

}
