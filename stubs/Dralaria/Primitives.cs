// Stands in for dralaria.primitives (dto.meta, extension, server.exceptions) and dralaria.boilerplate.data.model.
using System.Text.Json;

namespace dralaria.primitives
{
    public enum CoreError { REQUEST, NotFound, INVALID_CONFIGURATION, Exception }
}

namespace dralaria.primitives.server.exceptions
{
    public class CoreException(string message, CoreError error) : Exception(message)
    {
        public CoreError Error { get; } = error;
    }
}

namespace dralaria.primitives.dto.meta
{
    public record EnumerationItem(string Value, string Name);

    public record EnumerationConstraint
    {
        public EnumerationConstraint() { }
        public EnumerationConstraint(EnumerationItem[] items, object? @default) => (Items, Default) = (items, @default);
        public EnumerationItem[] Items { get; set; } = [];
        public object? Default { get; set; }
    }

    public record struct Param
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public object? Value { get; set; }
        public EnumerationConstraint? EnumConstraint { get; set; }
    }

    public record Reaction
    {
        public string Id { get; set; } = "";
        public string Name { get; set; } = "";
        public Param[] Input { get; set; } = [];
        public Param[] Output { get; set; } = [];
    }
}

namespace dralaria.primitives.extension
{
    using dralaria.primitives.dto.meta;

    public static class ParamExtension
    {
        /// <summary>The value as a plain CLR value: JSON numbers become int (long/double when larger), strings string, true/false bool.</summary>
        public static object? ToValue(this Param p) => p.Value is not JsonElement e ? p.Value : e.ValueKind switch
        {
            JsonValueKind.Number => e.TryGetInt32(out var i) ? (object)i : e.TryGetInt64(out var l) ? l : e.GetDouble(),
            JsonValueKind.String => e.GetString(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            JsonValueKind.Null or JsonValueKind.Undefined => null,
            _ => e.GetRawText()
        };

        /// <summary>The property's value (as for a Param).</summary>
        public static object? ToValue(this UnitProperty p) => new Param { Value = p.Value }.ToValue();
    }
}

