using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace Elrevex
{
    #pragma warning disable // Disable all warnings
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UserPreferences2 
    {
        /// <summary>
        /// The identifier of the preference. You can obtain the value of this identifier by getting all user preferences. Alternatively, you can specify -4 to apply settings to all user preferences.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("preference_id", Required = Newtonsoft.Json.Required.Always)]
        public int Preference_id { get; set; }
    
        /// <summary>
        /// A string containing user preference information. In general, this string is XML.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("preference_settings", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Preference_settings { get; set; }
    
    }
}
