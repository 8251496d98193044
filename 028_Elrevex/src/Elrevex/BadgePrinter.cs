using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace Elrevex
{
    #pragma warning disable // Disable all warnings
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BadgePrinter : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("badge_type_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public object Badge_type_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("printer_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Printer_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("workstation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Workstation { get; set; }
    }
}
