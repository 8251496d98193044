using System.Collections.Generic;
using Newtonsoft.Json;

namespace SupremaAmExtension.Faces.Intellect
{
    /// <summary>One face of a person's "zalrifen_faces" parameter: a JSON array of these (base64 data).</summary>
    internal class FaceIntellectData
    {
        [JsonProperty("flag")] internal byte Flag { get; set; }
        [JsonProperty("image_data")] internal string ImageData { get; set; }
        [JsonProperty("image_len")] internal ushort ImageLen { get; set; }
        [JsonProperty("ir_image_data")] internal string IRImageData { get; set; }
        [JsonProperty("ir_image_len")] internal ushort IRImageLen { get; set; }
        [JsonProperty("template_data")] internal List<string> TemplateData { get; set; } = new List<string>();
        [JsonProperty("is_template_ex")] internal bool IsTemplateEx { get; set; }
        [JsonProperty("template_is_ir")] internal List<bool> TemplateIsIR { get; set; } = new List<bool>();
    }

    internal static class FaceIntellectDataConverter
    {
        /// <summary>The faces of the text; null when it is not such a JSON array.</summary>
        internal static List<FaceIntellectData> StringToIntellectFaceList(string text)
        {
            try { return JsonConvert.DeserializeObject<List<FaceIntellectData>>(text); }
            catch (JsonException) { return null; }
        }
    }
}
