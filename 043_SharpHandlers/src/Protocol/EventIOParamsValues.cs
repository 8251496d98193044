/*
 * Enumerated parameters: raw bytes are parsed into a key and looked up in a fixed table of display
 * strings, with no units. The only concrete type reads one byte. A key missing from the table
 * yields a marker string that GetStringValue returns as is.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Protocol
{
    /// <summary>
    /// For digital parameters which values equal strings in <seealso cref="_possibleValues"/>
    /// </summary>
    /// <typeparam name="T">Parameter type (currently fully complying with <seealso cref="byte"/>)</typeparam>
    internal abstract class EventIOParamsValues<T> : EventIOParamsBase
        where T : struct, IComparable<T>, IConvertible
    {
        /// <summary>
        /// Built by ToDictionary from the params form, so duplicate keys throw ArgumentException at
        /// construction; the Dictionary form keeps the caller's instance, so later changes to it
        /// show up in lookups.
        /// </summary>
        private IReadOnlyDictionary<T, string> _possibleValues;

        protected override bool tryGetStringValue(IReadOnlyList<byte> raw, out string result)
        {
            var value = parseFunc(raw);
            // TryGetValue leaves null on a miss, which the marker then replaces.
            if (!_possibleValues.TryGetValue(value, out result))
            {
                result = "*Undefined value*";
                return false;
            }

            return true;
        }

        protected abstract T parseFunc(IReadOnlyList<byte> raw);

        protected EventIOParamsValues(int size, string description, ParamGroup group, params KeyValuePair<T, string>[] values)
            : base(size, description, null, group)
        {
            _possibleValues = values.ToDictionary(p => p.Key, p => p.Value);
        }

        protected EventIOParamsValues(int size, string description, ParamGroup group, Dictionary<T, string> values)
            : base(size, description, null, group)
        {
            _possibleValues = values;
        }
    }

    internal class EventIOParamsValuesByte : EventIOParamsValues<byte>
    {
        protected override byte parseFunc(IReadOnlyList<byte> raw)
        {
            // Only the first byte counts; an empty list makes First throw.
            return raw.First();
        }

        internal EventIOParamsValuesByte(string description, ParamGroup group, params KeyValuePair<byte, string>[] values)
            : base(1, description, group, values)
        { }

        internal EventIOParamsValuesByte(string description, ParamGroup group, Dictionary<byte, string> values)
            : base(1, description, group, values)
        { }
    }
}
