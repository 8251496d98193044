using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace Elrevex
{
    #pragma warning disable // Disable all warnings
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class In_parameter_value_map 
    {
        /// <summary>
        /// The device identifier for the mobile device used by the mobile phone reader.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mobile_device_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile_device_id { get; set; }
    
        /// <summary>
        /// If true, the mobile identity is sent in an email message.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("send_email", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Send_email { get; set; }
    
        /// <summary>
        /// Indicates whether the mobile identity was downloaded to the mobile device from the server.<br>Possible values are SERVER and USER.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mobile_issuance_method", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile_issuance_method { get; set; }
    
    }
}
