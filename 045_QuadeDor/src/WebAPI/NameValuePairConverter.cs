/*
 * Json.NET converter that reads string dictionaries from either a JSON array of Name and Value
 * objects or an ordinary JSON object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor.WebAPI
{
    public class NameValuePairConverter : JsonConverter
    {
        /// <summary>
        /// With CanWrite false, Json.NET writes these dictionaries itself and does not call
        /// WriteJson.
        /// </summary>
        public override bool CanWrite { get { return false; } }
        public override bool CanConvert(Type objectType)
        {
            return typeof(IDictionary<string, string>).IsAssignableFrom(objectType);
        }
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.StartArray)
                return JToken.ReadFrom(reader).ToDictionary(el => el.Value<string>("Name"), el => el.Value<string>("Value"));
            // Any other token falls back to the serializer's default dictionary deserialization.
            return serializer.Deserialize(reader, typeof(IDictionary<string, string>));
        }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
