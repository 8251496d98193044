namespace Elrevex
{
    using Elrevex;
    using Newtonsoft.Json;
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class EventSubscription : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonPropertyAttribute("binding_key", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Binding_key { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("created_date", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTimeOffset? Created_date { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("description", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("exchange_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Exchange_name { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("filter", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Filter { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Id { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("is_durable", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Is_durable { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("last_updated_date", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTimeOffset? Last_updated_date { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("message_broker_hostname", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Message_broker_hostname { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("message_broker_port", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Message_broker_port { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("queue_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Queue_name { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("requires_secure_connection", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Requires_secure_connection { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("user_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string User_id { get; set;}
    
    }
}
