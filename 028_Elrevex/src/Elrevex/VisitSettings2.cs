using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace Elrevex
{
    #pragma warning disable // Disable all warnings
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VisitSettings2 
    {
        /// <summary>
        /// A key value of the badgekey from the cardkey table. Represents the default visitor badge type, which is a badge template in the OpenAccess database.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("default_visitor_badge_type_id", Required = Newtonsoft.Json.Required.Always)]
        public int Default_visitor_badge_type_id { get; set; }
    
    }
}
