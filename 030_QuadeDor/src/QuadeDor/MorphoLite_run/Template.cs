/*
 * JSON shape of one fingerprint template. AddUsers reads a list of these from a user's base64
 * parameter, and createTemplates builds them from the device's template records.
 */
using Newtonsoft.Json;

namespace QuadeDor.MorphoLite_run
{
    class Template
    {
        [JsonProperty("fingerprinttemplate")]
        public byte[] FingerprintTemplate { get; set; }
        [JsonProperty("fingerprintnumber")]
        public Finger FingerprintNumber { get; set; }
        [JsonProperty("templatenumber")]
        public bool TemplateNumber { get; set; }
        [JsonProperty("biostatus")]
        public Bio_status BioStatus { get; set; }
        [JsonProperty("templatetype")]
        public Bio_template_type TemplateType { get; set; }
    }
}
