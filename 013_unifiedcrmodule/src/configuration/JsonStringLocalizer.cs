/*
 * Converts JSON strings during deserialization: "$title" becomes the localizer's text for key
 * "title", other strings pass through unchanged, and null becomes an empty string.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Localization;

namespace unifiedcr.module.configuration;

public class JsonStringLocalizer : JsonConverter<string>
{
    private readonly IStringLocalizer _localizer;

    public JsonStringLocalizer(IStringLocalizer stringLocalizer)
    {
        _localizer = stringLocalizer;
    }

    /// <summary>
    /// This lets Read also run for JSON null, so such values come out as "" rather than null.
    /// </summary>
    public override bool HandleNull => true;

    public override bool CanConvert(Type typeToConvert)
        => typeToConvert == typeof(string);

    public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var value = reader.GetString();
        // A lone "$" is kept as it is, because the length must exceed one.
        return value != null && value.Length > 1 && value[0] == '$'
            ? _localizer[value[1..]].Value
            : value ?? "";
    }

    public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
    {
        if (value == null)
        {
            writer.WriteStringValue("");
            return;
        }
        writer.WriteStringValue(value);
    }
}
