using System.Text.Json;
using dralaria.primitives.dto.meta;

namespace unifiedcr.module.drivers.extensions;

/// <summary>
/// Extension methods for Param[] arrays to simplify common parameter lookups
/// </summary>
public static class ParamExtensions
{
    /// <summary>
    /// Gets a string parameter value by id
    /// </summary>
    /// <param name="props">Collection of parameters</param>
    /// <param name="id">Parameter identifier</param>
    /// <returns>The string value, or empty string if not found</returns>
    public static string GetStringById(this Param[] props, string id)
    {
        // Delegates with an empty-string default, so a missing id and an empty value read the
        // same.
        return props.GetStringById(id, "");
    }

    public static string GetStringById(this Param[] props, string id, string defaultValue)
    {
        // First match wins when ids repeat.
        var param = props.FirstOrDefault(x => x.Id == id);
        // A missing id and a present id with a null value both return the default.
        if (param.Value == null)
            return defaultValue;
        return param.Value.ToString() ?? "";
    }

    /// <summary>
    /// Gets an integer parameter value by id
    /// </summary>
    /// <param name="props">Collection of parameters</param>
    /// <param name="id">Parameter identifier</param>
    /// <returns>The integer value, or -1 if not found or cannot be parsed</returns>
    public static int GetIntById(this Param[] props, string id)
    {
        return props.GetIntById(id, -1);
    }

    /// <summary>
    /// Gets an integer parameter value by id with default
    /// </summary>
    /// <param name="props">Collection of parameters</param>
    /// <param name="id">Parameter identifier</param>
    /// <param name="defaultValue">Default value to return if not found</param>
    /// <returns>The integer value, or default if not found or cannot be parsed</returns>
    public static int GetIntById(this Param[] props, string id, int defaultValue)
    {
        // First match wins when ids repeat.
        var param = props.FirstOrDefault(x => x.Id == id);
        if (param.Value == null)
            return defaultValue;

        // Handle JsonElement that needs conversion
        if (param.Value is JsonElement jsonElement)
        {
            // GetInt32 throws for numbers that are not whole or do not fit an Int32, for example
            // 2.5 or 3000000000; they do not fall back to the default.
            if (jsonElement.ValueKind == JsonValueKind.Number)
            {
                return jsonElement.GetInt32();
            }
            // If it's a string, try to parse it
            if (int.TryParse(param.Value.ToString(), out int numValue))
            {
                return numValue;
            }
            return defaultValue;
        }

        // Handle direct value types
        return (int)param.Value;
    }

    /// <summary>
    /// Gets a boolean parameter value by id
    /// </summary>
    /// <param name="props">Collection of parameters</param>
    /// <param name="id">Parameter identifier</param>
    /// <returns>The boolean value, or false if not found</returns>
    public static bool GetBoolById(this Param[] props, string id)
    {
        return props.GetBoolById(id, false);
    }

    /// <summary>
    /// Gets a boolean parameter value by id with default
    /// </summary>
    /// <param name="props">Collection of parameters</param>
    /// <param name="id">Parameter identifier</param>
    /// <param name="defaultValue">Default value to return if not found</param>
    /// <returns>The boolean value, or default if not found</returns>
    public static bool GetBoolById(this Param[] props, string id, bool defaultValue)
    {
        // First match wins when ids repeat.
        var param = props.FirstOrDefault(x => x.Id == id);
        if (param.Value == null)
            return defaultValue;

        // Handle JsonElement that needs conversion
        if (param.Value is JsonElement jsonElement)
        {
            // GetBoolean accepts only JSON true or false. A string "true" or a number throws
            // InvalidOperationException instead of returning the default.
            return jsonElement.GetBoolean();
        }

        // Handle direct value types
        return (bool)param.Value;
    }
}
