namespace Elrevex
{
    using Elrevex;
    using Newtonsoft.Json;
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class Types : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonPropertyAttribute("total_items", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Total_items { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("types", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public object Types1 { get; set;}
    
    }
}
