namespace Elrevex
{
    using Elrevex;
    using Newtonsoft.Json;
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ExecuteMethodParameters
    {
        [Newtonsoft.Json.JsonPropertyAttribute("property_value_map", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public object Property_value_map { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("in_parameter_value_map", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public object In_parameter_value_map { get; set;}
    
    }
}
