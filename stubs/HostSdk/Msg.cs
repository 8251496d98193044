// Stand-in for the host platform SDK's message type (ITV.Misc.Msg): the one data type that crosses
// between a driver and the core. Text form: TYPE|ID|ACTION|name<value>,name<value>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ITV.Misc
{
    public partial class Msg : IEnumerable<KeyValuePair<string, string>>, ICloneable
    {
        /// <summary>Characters that cannot stand in a parameter name or value.</summary>
        public static readonly char[] FORBIDDEN_CHARACTERS = { '<', '>', '|' };

        private readonly List<string> _names = new List<string>();
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public string SourceType { get; set; }
        public string SourceId { get; set; }
        public string Action { get; set; }

        public Msg() : this(string.Empty, string.Empty, string.Empty) { }

        /// <summary>Parses the text that <see cref="ToString"/> writes.</summary>
        public Msg(string text) : this()
        {
            if (string.IsNullOrEmpty(text)) return;
            string[] parts = text.Split(new[] { '|' }, 4);
            SourceType = parts[0];
            if (parts.Length > 1) SourceId = parts[1];
            if (parts.Length > 2) Action = parts[2];
            if (parts.Length > 3) parseParams(parts[3]);
        }

        public Msg(string type, string id) : this(type, id, string.Empty) { }

        public Msg(string type, string id, string action)
        {
            SourceType = type ?? string.Empty;
            SourceId = id ?? string.Empty;
            Action = action ?? string.Empty;
        }

        /// <summary>The params are written name&lt;value&gt;, joined with commas.</summary>
        public Msg(string type, string id, string action, string parameters) : this(type, id, action)
        {
            parseParams(parameters);
        }

        private void parseParams(string text)
        {
            int pos = 0;
            while (text != null && pos < text.Length)
            {
                int open = text.IndexOf('<', pos);
                if (open < 0) break;
                int close = text.IndexOf('>', open + 1);
                if (close < 0) close = text.Length;
                SetParam(text.Substring(pos, open - pos).Trim(',', ' '), text.Substring(open + 1, close - open - 1));
                pos = close + 1;
            }
        }

        public string GetParam(string name)
        {
            string value;
            return name != null && _values.TryGetValue(name, out value) ? value : string.Empty;
        }

        public int GetParamAsInt32(string name) { return int.Parse(GetParam(name), CultureInfo.InvariantCulture); }
        public byte GetParamAsByte(string name) { return byte.Parse(GetParam(name), CultureInfo.InvariantCulture); }
        public double GetParamAsDouble(string name) { return double.Parse(GetParam(name).Replace(',', '.'), CultureInfo.InvariantCulture); }
        public Guid GetParamAsGuid(string name) { return new Guid(GetParam(name)); }

        public bool GetParamAsBool(string name)
        {
            string value = GetParam(name);
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }

        public T GetParamAs<T>(string name, Func<string, T> convert) { return convert(GetParam(name)); }

        public bool ContainsParam(string name) { return name != null && _values.ContainsKey(name); }
        public bool IsExists(string name) { return ContainsParam(name); }

        public void SetParam(string name, object value)
        {
            string text = value is bool ? ((bool)value ? "1" : "0") : Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            if (!_values.ContainsKey(name)) _names.Add(name);
            _values[name] = text;
#if NETSTANDARD2_0
            _objects[name] = value;
#endif
        }

        public void SetParamInt(string name, int value) { SetParam(name, value); }
        public void SetParam<T>(string name, T value) { SetParam(name, (object)value); }

        public void RemoveParam(string name)
        {
            if (_values.Remove(name)) _names.Remove(name);
#if NETSTANDARD2_0
            _objects.Remove(name);
#endif
        }

        public IEnumerable<string> GetParamNames() { return _names.ToArray(); }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            foreach (string name in _names.ToArray()) yield return new KeyValuePair<string, string>(name, _values[name]);
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public object Clone() { return new Msg(ToString()); }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder().Append(SourceType).Append('|').Append(SourceId).Append('|').Append(Action).Append('|');
            for (int i = 0; i < _names.Count; i++)
                text.Append(i == 0 ? "" : ",").Append(_names[i]).Append('<').Append(_values[_names[i]]).Append('>');
            return text.ToString();
        }
    }
}
