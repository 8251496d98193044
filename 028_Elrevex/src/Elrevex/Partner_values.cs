using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace Elrevex
{
    #pragma warning disable // Disable all warnings
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class Partner_values 
    {
        /// <summary>
        /// The numeric identifier for an AdvancedPartnerEvents script.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("partner_value_1", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Partner_value_1 { get; set; }
    
        /// <summary>
        /// The numeric identifier for an AdvancedPartnerEvents script.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("partner_value_2", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Partner_value_2 { get; set; }
    
        /// <summary>
        /// The numeric identifier for an AdvancedPartnerEvents script.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("partner_value_3", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Partner_value_3 { get; set; }
    
        /// <summary>
        /// The numeric identifier for an AdvancedPartnerEvents script.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("partner_value_4", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Partner_value_4 { get; set; }
    
        /// <summary>
        /// The numeric identifier for an AdvancedPartnerEvents script.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("partner_value_5", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Partner_value_5 { get; set; }
    
    }
}
