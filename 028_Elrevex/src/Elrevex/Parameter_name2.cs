using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace Elrevex
{
    #pragma warning disable // Disable all warnings
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class Parameter_name2 
    {
        /// <summary>
        /// The name of a user's directory account property.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("directory_account_property", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Directory_account_property { get; set; }
    
        /// <summary>
        /// The name of a corresponding cardholder property.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cardholder_property", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Cardholder_property { get; set; }
    
        /// <summary>
        /// Specifies whether the cardholder property can be overwritten by the directory account property.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("can_overwrite", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Can_overwrite { get; set; }
    
    }
}
