namespace Elrevex
{
    using Elrevex;
    using Newtonsoft.Json;
    using System = global::System;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GetLoggedEvents : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonPropertyAttribute("count", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Count { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("item_list", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<Item_list5> Item_list { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("page_number", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Page_number { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("page_size", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Page_size { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("total_items", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Total_items { get; set;}
        
        [Newtonsoft.Json.JsonPropertyAttribute("total_pages", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Total_pages { get; set;}
    
    }
}
