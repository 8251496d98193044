namespace Elrevex
{
    using Elrevex;
    using Newtonsoft.Json;
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class VideoRecorders
    {
        [Newtonsoft.Json.JsonPropertyAttribute("computer_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Computer_name { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("database_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Database_id { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Id { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("http_port", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Http_port { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("https_port", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Https_port { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("is_daylight_saving", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Is_daylight_saving { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("is_online", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Is_online { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("panel_type_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Panel_type_id { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("panel_type_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Panel_type_name { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("primary_ip_address", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Primary_ip_address { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("segment_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Segment_id { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("workstation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Workstation { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("world_timezone_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? World_timezone_id { get; set;}
    
    }
}
