namespace Elrevex
{
    using Elrevex;
    using Newtonsoft.Json;
    using System = global::System;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class Type : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonPropertyAttribute("access", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Access { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("type_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Type_name { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("display_groups", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<Display_groups> Display_groups { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("display_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Display_name { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("methods", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<Methods> Methods { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("properties", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<Properties> Properties { get; set;}
    
    }
}
