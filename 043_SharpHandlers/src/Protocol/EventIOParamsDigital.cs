/*
 * Numeric parameters parsed from raw bytes, checked against an inclusive min/max and printed
 * either as the plain integer or, with a multiplier, scaled to four decimals. Each subclass fixes
 * its byte size (1, 2, 4 or 8) and parser; byte, sbyte and the unsigned types default their bounds
 * to the full type range, while short, int and long need explicit bounds. Extra ushort, uint and
 * ulong constructors take only a multiplier and keep the full range. Out-of-range values become a
 * marker string that GetStringValue returns without units.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Protocol
{
    /// <summary>
    /// For digital parameters (by default in integer presentation)
    /// </summary>
    /// <typeparam name="T">Parameter type (currently fully complying with <seealso cref="sbyte"/>, <seealso cref="byte"/>, <seealso cref="short"/>, <seealso cref="ushort"/>, <seealso cref="int"/>, <seealso cref="uint"/> and <seealso cref="long"/>, <seealso cref="ulong"/>)</typeparam>
    internal abstract class EventIOParamsDigital<T> : EventIOParamsBase
        where T : struct, IComparable<T>, IConvertible
    {
        /// <summary>
        /// Both bounds are inclusive and compared through IComparable&lt;T&gt;, so the check
        /// follows T's own ordering, signed or unsigned.
        /// </summary>
        private readonly T _min;
        private readonly T _max;
        /// <summary>
        /// Null means no scaling; example: ushort 1234 with 0.01 prints "12.3400", formatted with
        /// the current culture's decimal separator.
        /// </summary>
        private readonly double? _multiplier;

        protected override bool tryGetStringValue(IReadOnlyList<byte> raw, out string result)
        {
            var value = parseFunc(raw);

            // Range checking happens on the unscaled value, so bounds are given in raw units, not
            // in the multiplied result.
            if (value.CompareTo(_min) < 0 || value.CompareTo(_max) > 0)
            {
                result = "*Value is not in expected range*";
                return false;
            }

            // Without a multiplier the raw integer is printed unchanged. With one, the value goes
            // through Double before the multiplication.
            result = _multiplier == null ? value.ToString() : (value.ToDouble(null) * _multiplier.Value).ToString("F4");
            return true;
        }
        
        /// <summary>
        /// Implementations read the bytes that start the list; the Size passed to the base tells
        /// callers how many belong to this parameter.
        /// </summary>
        protected abstract T parseFunc(IReadOnlyList<byte> raw);

        protected EventIOParamsDigital(int size, string description, string unit, ParamGroup group, T min, T max, double? multiplier = null)
            : base(size, description, unit, group)
        {
            _min = min;
            _max = max;
            _multiplier = multiplier;
        }
    }

    internal class EventIOParamsByte : EventIOParamsDigital<byte>
    {
        protected override byte parseFunc(IReadOnlyList<byte> raw)
        {
            // Only the first byte is read; an empty list makes First throw
            // InvalidOperationException.
            return raw.First();
        }

        internal EventIOParamsByte(string description, string unit, ParamGroup group, byte min = byte.MinValue, byte max = byte.MaxValue, double? multiplier = null)
            : base(1, description, unit, group, min, max, multiplier)
        { }
    }

    internal class EventIOParamsSByte : EventIOParamsDigital<sbyte>
    {
        protected override sbyte parseFunc(IReadOnlyList<byte> raw)
        {
            // The cast reinterprets the byte as two's complement, so 0xFF becomes -1 before the
            // range check.
            return (sbyte)raw.First();
        }

        internal EventIOParamsSByte(string description, string unit, ParamGroup group, sbyte min = sbyte.MinValue, sbyte max = sbyte.MaxValue, double? multiplier = null)
            : base(1, description, unit, group, min, max, multiplier)
        {}
    }

    internal class EventIOParamsUShort : EventIOParamsDigital<ushort>
    {
        protected override ushort parseFunc(IReadOnlyList<byte> raw)
        {
            return raw.ToArray().GetUInt16Reversed();
        }

        internal EventIOParamsUShort(string description, string unit, ParamGroup group, ushort min = ushort.MinValue, ushort max = ushort.MaxValue, double? multiplier = null)
            : base(2, description, unit, group, min, max, multiplier)
        {}

        /// <summary>
        /// A call such as (d, u, g, 0.5) lands here because a double cannot convert implicitly to
        /// ushort, giving a scaled value over the full range.
        /// </summary>
        internal EventIOParamsUShort(string description, string unit, ParamGroup group, double multiplier)
            : base(2, description, unit, group, ushort.MinValue, ushort.MaxValue, multiplier)
        {}
    }

    internal class EventIOParamsShort : EventIOParamsDigital<short>
    {
        protected override short parseFunc(IReadOnlyList<byte> raw)
        {
            return raw.ToArray().GetInt16Reversed();
        }

        /// <summary>
        /// No default bounds here, so each caller must give min and max.
        /// </summary>
        internal EventIOParamsShort(string description, string unit, ParamGroup group, short min, short max, double? multiplier = null)
            : base(2, description, unit, group, min, max, multiplier)
        {}
    }

    internal class EventIOParamsUInt : EventIOParamsDigital<uint>
    {
        protected override uint parseFunc(IReadOnlyList<byte> raw)
        {
            return raw.ToArray().GetUInt32Reversed();
        }

        internal EventIOParamsUInt(string description, string unit, ParamGroup group, uint min = uint.MinValue, uint max = uint.MaxValue, double? multiplier = null)
            : base(4, description, unit, group, min, max, multiplier)
        {}

        /// <summary>
        /// Same multiplier-only shortcut as for ushort, covering the whole uint range.
        /// </summary>
        internal EventIOParamsUInt(string description, string unit, ParamGroup group, double multiplier)
            : base(4, description, unit, group, uint.MinValue, uint.MaxValue, multiplier)
        {}
    }

    internal class EventIOParamsInt : EventIOParamsDigital<int>
    {
        protected override int parseFunc(IReadOnlyList<byte> raw)
        {
            return raw.ToArray().GetInt32Reversed();
        }

        internal EventIOParamsInt(string description, string unit, ParamGroup group, int min, int max, double? multiplier = null)
            : base(4, description, unit, group, min, max, multiplier)
        {}
    }

    internal class EventIOParamsULong : EventIOParamsDigital<ulong>
    {
        protected override ulong parseFunc(IReadOnlyList<byte> raw)
        {
            return raw.ToArray().GetUInt64Reversed();
        }

        internal EventIOParamsULong(string description, string unit, ParamGroup group, 
            ulong min = ulong.MinValue, ulong max = ulong.MaxValue, double? multiplier = null)
            : base(8, description, unit, group, min, max, multiplier)
        {}

        internal EventIOParamsULong(string description, string unit, ParamGroup group, double multiplier)
            : base(8, description, unit, group, ulong.MinValue, ulong.MaxValue, multiplier)
        {}
    }

    internal class EventIOParamsLong : EventIOParamsDigital<long>
    {
        protected override long parseFunc(IReadOnlyList<byte> raw)
        {
            return raw.ToArray().GetInt64Reversed();
        }

        internal EventIOParamsLong(string description, string unit, ParamGroup group, long min, long max, double? multiplier = null)
            : base(8, description, unit, group, min, max, multiplier)
        {}
    }
}
