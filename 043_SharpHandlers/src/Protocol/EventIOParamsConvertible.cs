/*
 * Parameters whose bytes are parsed into a fixed-width integer and handed to a supplied delegate
 * that builds the whole display text. Subclasses fix the size (2, 4 or 8 bytes) and the parser,
 * each calling a ...Reversed extension on an array copy of the bytes. Units are passed as null, so
 * GetStringValue adds nothing after the converted text. When the delegate refuses a value, its
 * output is replaced by a fixed marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Protocol
{
    /// <summary>
    /// For digital parameters which will be converted by <see cref="ConvertDelegate"/> rules to string
    /// </summary>
    /// <typeparam name="T">Parameter type (currently fully complying with <seealso cref="ushort"/>, <seealso cref="ulong"/> and <seealso cref="int"/>)</typeparam>
    internal abstract class EventIOParamsConvert<T> : EventIOParamsBase
        where T : struct, IComparable<T>, IConvertible
    {
        internal delegate bool ConvertDelegate(T source, out string result);
        private readonly ConvertDelegate _convertFunc;

        protected override bool tryGetStringValue(IReadOnlyList<byte> raw, out string result)
        {
            var value = parseFunc(raw);
            // A refusing converter leaves null in result, for example Converters functions out of
            // range; the marker replaces it so callers still get printable text.
            if (!_convertFunc(value, out result))
            {
                result = "*Value cann`t be converted*";
                return false;
            }

            return true;
        }

        protected abstract T parseFunc(IReadOnlyList<byte> raw);

        protected EventIOParamsConvert(int size, string description, ParamGroup group, ConvertDelegate convertFunc)
            : base(size, description, null, group)
        {
            _convertFunc = convertFunc;
        }
    }

    internal class EventIOParamsConvertUShort : EventIOParamsConvert<ushort>
    {
        protected override ushort parseFunc(IReadOnlyList<byte> raw)
        {
            // The list is copied to an array because the extension is called on an array; the 2
            // passed to the base here must match what this parser reads.
            return raw.ToArray().GetUInt16Reversed();
        }

        internal EventIOParamsConvertUShort(string description, ParamGroup group, ConvertDelegate convertFunc)
            : base(2, description, group, convertFunc)
        { }
    }

    internal class EventIOConvertULong : EventIOParamsConvert<ulong>
    {
        protected override ulong parseFunc(IReadOnlyList<byte> raw)
        {
            // Size 8 in the constructor matches the 64-bit parse; for the mixed-axis converter
            // this whole value is split into three 16-bit axes.
            return raw.ToArray().GetUInt64Reversed();
        }

        internal EventIOConvertULong(string description, ParamGroup group, ConvertDelegate convertFunc)
            : base(8, description, group, convertFunc)
        { }
    }

    internal class EventIOConvertInt : EventIOParamsConvert<int>
    {
        protected override int parseFunc(IReadOnlyList<byte> raw)
        {
            // A signed 32-bit parse, so negative readings such as temperatures below zero keep
            // their sign before reaching the delegate.
            return raw.ToArray().GetInt32Reversed();
        }

        internal EventIOConvertInt(string description, ParamGroup group, ConvertDelegate convertFunc)
            : base(4, description, group, convertFunc)
        { }
    }
}
