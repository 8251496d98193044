using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines AuthorisationValueType
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AuthorisationValueType
    {
        /// <summary>
        /// User has no rights for this page
        /// </summary>
        [EnumMember(Value = "None")]
        None = 1,
        /// <summary>
        /// User may only display
        /// </summary>
        [EnumMember(Value = "Display")]
        Display = 2,
        /// <summary>
        /// User may edit this page
        /// </summary>
        [EnumMember(Value = "Edit")]
        Edit = 3
    }

}
