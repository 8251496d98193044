// Stand-in for the modern host SDK's Msg members (netstandard2.0 build only; net48 is unchanged):
// a param keeps the object it was set with (Get returns it; the text form is what ToString writes),
// and Msg is the modern framework's ISettings.
#if NETSTANDARD2_0
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace dralaria.primitives.poco.interfaces
{
    /// <summary>Named values (a Msg's params, or nested settings).</summary>
    public interface ISettings
    {
        IEnumerable<string> Names { get; }
        object this[string name] { get; }
    }
}

namespace ITV.Misc
{
    public partial class Msg : dralaria.primitives.poco.interfaces.ISettings
    {
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();

        public IEnumerable<string> Names => GetParamNames();

        /// <summary>The object the param was set with (its text when parsed), or null when absent.</summary>
        public object this[string name] => ContainsParam(name) ? (_objects.TryGetValue(name, out var o) ? o : GetParam(name)) : null;

        public MsgSettings Settings => new MsgSettings(this);

        /// <summary>Replaces this message with the one parsed from text; false when the text has no type|id|action form.</summary>
        public bool StringToMsg(string text)
        {
            if (string.IsNullOrEmpty(text) || text.Split('|').Length < 3) return false;
            var parsed = new Msg(text);
            foreach (var name in GetParamNames()) RemoveParam(name);
            SourceType = parsed.SourceType; SourceId = parsed.SourceId; Action = parsed.Action;
            foreach (var p in parsed) SetParam(p.Key, p.Value);
            return true;
        }
    }

    /// <summary>A Msg's params as name/value pairs (CoreMessageHelper.CreateMessage(..., msg.Settings)).</summary>
    public sealed class MsgSettings : Dictionary<string, object>
    {
        internal MsgSettings(Msg msg) { foreach (var name in msg.Names) this[name] = msg[name]; }
    }

    public static class MsgModern
    {
        /// <summary>Writes the date as dd-MM-yy into dateParam and the time as HH:mm:ss into timeParam.</summary>
        public static void SetParamAsDateTime(this Msg msg, DateTime value, string dateParam, string timeParam)
        {
            msg.SetParam(dateParam, value.ToString("dd-MM-yy", CultureInfo.InvariantCulture));
            msg.SetParam(timeParam, value.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
        }

        /// <summary>The param's object, or null when absent.</summary>
        public static object Get(this Msg msg, string name) => msg[name];

        /// <summary>The param as T: the object itself when it is one, else converted from its text (enums by name or number); default when absent or not convertible.</summary>
        public static T Get<T>(this Msg msg, string name)
        {
            var value = msg[name];
            if (value is T t) return t;
            if (value == null) return default(T);
            try
            {
                var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                return (T)(type.IsEnum ? Enum.Parse(type, value.ToString(), true) : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value.ToString()));
            }
            catch (Exception) { return default(T); }
        }
    }

    /// <summary>A time zone of the core: its number and name; -1 always, -2 never.</summary>
    public class Timezone
    {
        public static readonly Timezone Always = new Timezone(-1, "always");
        public static readonly Timezone Never = new Timezone(-2, "never");

        public Timezone(int number, string name) { Number = number; Name = name; }

        public int Number { get; }
        public string Name { get; }
    }
}
#endif
