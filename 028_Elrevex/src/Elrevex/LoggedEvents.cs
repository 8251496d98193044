using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elrevex
{
    #pragma warning disable // Disable all warnings
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LoggedEvents 
    {
        [Newtonsoft.Json.JsonProperty("serial_number", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Serial_number { get; set; }
    
        [Newtonsoft.Json.JsonProperty("timestamp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Timestamp { get; set; }
    
        [Newtonsoft.Json.JsonProperty("description", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }
    
        [Newtonsoft.Json.JsonProperty("controller_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Controller_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("device_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Device_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("subdevice_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Subdevice_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("segment_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Segment_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("event_type", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Event_type { get; set; }
    
        [Newtonsoft.Json.JsonProperty("event_subtype", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Event_subtype { get; set; }
    
        [Newtonsoft.Json.JsonProperty("event_text", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Event_text { get; set; }
    
        [Newtonsoft.Json.JsonProperty("badge_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? Badge_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("badge_id_str", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Badge_id_str { get; set; }
    
        [Newtonsoft.Json.JsonProperty("badge_extended_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Badge_extended_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("badge_issue_code", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Badge_issue_code { get; set; }
    
        [Newtonsoft.Json.JsonProperty("asset_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Asset_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("cardholder_key", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Cardholder_key { get; set; }
    
        [Newtonsoft.Json.JsonProperty("alarm_priority", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Alarm_priority { get; set; }
    
        [Newtonsoft.Json.JsonProperty("alarm_ack_blue_channel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Alarm_ack_blue_channel { get; set; }
    
        [Newtonsoft.Json.JsonProperty("alarm_ack_green_channel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Alarm_ack_green_channel { get; set; }
    
        [Newtonsoft.Json.JsonProperty("alarm_ack_red_channel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Alarm_ack_red_channel { get; set; }
    
        [Newtonsoft.Json.JsonProperty("alarm_blue_channel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Alarm_blue_channel { get; set; }
    
        [Newtonsoft.Json.JsonProperty("alarm_green_channel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Alarm_green_channel { get; set; }
    
        [Newtonsoft.Json.JsonProperty("alarm_red_channel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Alarm_red_channel { get; set; }
    
        [Newtonsoft.Json.JsonProperty("access_result", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Access_result { get; set; }
    
        [Newtonsoft.Json.JsonProperty("cardholder_entered", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Cardholder_entered { get; set; }
    
        [Newtonsoft.Json.JsonProperty("duress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Duress { get; set; }
    
        [Newtonsoft.Json.JsonProperty("controller_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Controller_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("event_source_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Event_source_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("cardholder_first_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Cardholder_first_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("cardholder_last_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Cardholder_last_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("device_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Device_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("subdevice_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Subdevice_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("must_acknowledge", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Must_acknowledge { get; set; }
    
        [Newtonsoft.Json.JsonProperty("must_mark_in_progress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Must_mark_in_progress { get; set; }
    
    }
}
