using System.Collections.Generic;
using Newtonsoft.Json;

namespace SupremaAmExtension.Fingerprints.Intellect
{
    /// <summary>One finger of a person's "suprema_fingerprints" parameter: a JSON array of these (base64 templates).</summary>
    internal class FingerprintIntellectData
    {
        [JsonProperty("guid")] internal string Guid { get; set; }
        [JsonProperty("type")] internal int Type { get; set; }
        [JsonProperty("flag")] internal int Flag { get; set; }
        [JsonProperty("template1")] internal string Template1 { get; set; }
        [JsonProperty("template2")] internal string Template2 { get; set; }
    }

    internal static class FingerprintIntellectDataConverter
    {
        /// <summary>The fingers of the text; null when it is not such a JSON array.</summary>
        internal static List<FingerprintIntellectData> StringToFingerprintIntelelctDataList(string text)
        {
            try { return JsonConvert.DeserializeObject<List<FingerprintIntellectData>>(text); }
            catch (JsonException) { return null; }
        }
    }
}
