using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace Elrevex
{
    #pragma warning disable // Disable all warnings
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UserPreferences 
    {
        /// <summary>
        /// The name of the client.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("client_name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Client_name { get; set; }
    
        /// <summary>
        /// A string containing user preference information. In general, this string is XML.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("preference_settings", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Preference_settings { get; set; }
    
        /// <summary>
        /// The name of the setting type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("setting_type", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Setting_type { get; set; }
    
        /// <summary>
        /// Optional indicator that specifies whether the preference is global.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("is_global", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Is_global { get; set; }
    }
}
