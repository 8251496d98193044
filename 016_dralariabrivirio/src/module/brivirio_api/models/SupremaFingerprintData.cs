/*
 * Holds one fingerprint record for JSON with snake_case names. Both templates may be null, and the
 * verify fields default to false and 0 when omitted.
 */
using System;
using System.Text.Json.Serialization;
using System.Xml.Serialization;

namespace dralaria.brivirio.module.brivirio_api.models;

internal record SupremaFingerprintData(String Guid, Int32 Type, Int32 Flag, String? Template1, String? Template2, Boolean IsVerify = false, Boolean HasVerifyScore = false, Single VerifyScore = 0)
{
    /// <summary>
    /// Each property redeclares its positional parameter and takes its value from it. This attaches
    /// the JsonPropertyName attribute to the property the record exposes.
    /// </summary>
    [JsonPropertyName("guid")]
    public String Guid { get; init; } = Guid;

    [JsonPropertyName("type")]
    public Int32 Type { get; init; } = Type;

    [JsonPropertyName("flag")]
    public Int32 Flag { get; init; } = Flag;

    [JsonPropertyName("template1")]
    public String? Template1 { get; init; } = Template1;

    [JsonPropertyName("template2")]
    public String? Template2 { get; init; } = Template2;

    [JsonPropertyName("is_verify")]
    public Boolean IsVerify { get; init; } = IsVerify;

    [JsonPropertyName("has_verify_score")]
    public Boolean HasVerifyScore { get; init; } = HasVerifyScore;

    [JsonPropertyName("verify_score")]
    public Single VerifyScore { get; init; } = VerifyScore;
}
