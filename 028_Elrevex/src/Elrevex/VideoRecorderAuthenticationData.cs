namespace Elrevex
{
    using Elrevex;
    using Newtonsoft.Json;
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class VideoRecorderAuthenticationData : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonPropertyAttribute("authentication_data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Authentication_data { get; set;}
    
    }
}
