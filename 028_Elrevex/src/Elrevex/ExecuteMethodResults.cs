namespace Elrevex
{
    using Elrevex;
    using Newtonsoft.Json;
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ExecuteMethodResults : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonPropertyAttribute("out_parameter_value_map", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public object Out_parameter_value_map { get; set;}
    
    }
}
