/*
 * Maps a JSON object with snake_case keys onto face data: a visible and an IR image, each with its
 * length, and a list of template strings.
 */
using System.Text.Json.Serialization;

namespace dralaria.brivirio.module.brivirio_api.models;

/// <summary>
/// Positional record: `JsonPropertyName` sets each generated property's JSON key, and the entries
/// in `TemplateData` may be null.
/// </summary>
internal record SupremaFaceData(
    [property: JsonPropertyName("flag")] byte Flag,
    [property: JsonPropertyName("image_data")] string? ImageData,
    [property: JsonPropertyName("image_len")] ushort ImageLen,
    [property: JsonPropertyName("ir_image_data")] string? IRImageData,
    [property: JsonPropertyName("ir_image_len")] ushort IRImageLen,
    [property: JsonPropertyName("template_data")] List<string?>? TemplateData,
    [property: JsonPropertyName("is_template_ex")] bool IsTemplateEx,
    [property: JsonPropertyName("template_is_ir")] List<byte>? TemplateIsIR
);
