/*
 * Holds the JSON-bound data classes and the exception type that the client code uses. Each
 * property maps to a snake_case JSON key through JsonProperty. SharedResponseDefinition supplies
 * the version field, and several replies inherit it. Many classes declare no members, so
 * Newtonsoft's default handling skips whatever fields the server sends for them. ElrevexOnGuard
 * carries the status code, raw body and headers of a failed call, and its generic subclass also
 * carries a typed result.
 */
namespace Elrevex
{
    using Newtonsoft.Json;
    using System = global::System;

    // Reply and request models of the REST API that the rest of the client names.
    public class SharedResponseDefinition
    {
        /// <summary>
        /// With NullValueHandling.Ignore, a null Version is left out of serialized JSON rather than
        /// written as null.
        /// </summary>
        [JsonProperty("version", NullValueHandling = NullValueHandling.Ignore)]
        public string Version { get; set; }
    }

    public class Response9 : SharedResponseDefinition
    {
        /// <summary>
        /// Total_items is nullable, so a reply without the key leaves it null instead of 0.
        /// </summary>
        [JsonProperty("total_items", NullValueHandling = NullValueHandling.Ignore)]
        public int? Total_items { get; set; }
    }

    /// <summary>
    /// No NullValueHandling is set here, so all three keys are always serialized, with null when a
    /// property is unset.
    /// </summary>
    public class Credentials
    {
        [JsonProperty("user_name")] public string User_name { get; set; }
        [JsonProperty("password")] public string Password { get; set; }
        [JsonProperty("directory_id")] public string Directory_id { get; set; }
    }

    public class Error1
    {
        [JsonProperty("code")] public string Code { get; set; }
        [JsonProperty("message")] public string Message { get; set; }
    }

    public class NewQueuedTask : SharedResponseDefinition { }
    public class Anonymous : SharedResponseDefinition { }
    public class Anonymous2 { }
    public class Anonymous3 { }
    public class Access_level_list { }
    public class Badge_pin_properties { }
    public class Cards { }
    public class Groups { }
    public class Display_groups { }
    public class Item_list3 { }
    public class Item_list4 { }
    public class Item_list5 { }
    public class Item_list6 { }
    public class Failure_list { }
    public class Failure_list2 { }
    public class Successful_list { }
    public class Server_list { }
    public class Mobile_device_list { }
    public class Preference_list { }
    public class Methods { }
    public class Printers { }
    public class Properties { }

    public enum Access_level_search_type { All, Any }
    public enum Access_level_search_type2 { All, Any }
    public enum Reader_name_list_search_type { All, Any }
    public enum Reader_name_list_search_type2 { All, Any }
    public enum Timezone_name_list_search_type { All, Any }
    public enum Timezone_name_list_search_type2 { All, Any }

    /// <summary>
    /// Description belongs to the inherited ModifiedEventSubscription. Id is a non-nullable int, so
    /// "id" is always written, even as 0.
    /// </summary>
    public class ModifyEventSubscription : ModifiedEventSubscription
    {
        [JsonProperty("id")] public int Id { get; set; }
        public ModifyEventSubscription(int id, string description) { Id = id; Description = description; }
    }

    public class ElrevexOnGuard : System.Exception
    {
        public int StatusCode { get; }
        public string Response { get; }
        public System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> Headers { get; }
        /// <summary>
        /// The base message appends status and body. For example, ("Bad request", 400, "{}") gives
        /// "Bad request\n\nStatus: 400\nResponse: \n{}", so the raw reply appears wherever Message
        /// is logged.
        /// </summary>
        public ElrevexOnGuard(string message, int statusCode, string response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> headers, System.Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + response, innerException)
        { StatusCode = statusCode; Response = response; Headers = headers; }
    }

    /// <summary>
    /// Adds the deserialized reply object of type TResult next to the raw Response text.
    /// </summary>
    public class ElrevexOnGuard<TResult> : ElrevexOnGuard
    {
        public TResult Result { get; }
        public ElrevexOnGuard(string message, int statusCode, string response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> headers, TResult result, System.Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        { Result = result; }
    }
}
