/*
 * Holds the settings for reading one number from a run of 16-bit registers: an interpretation mode
 * that fixes width and number type, plus lists of reverse, shift and bit-mask operations. Settings
 * travel as Base64-wrapped JSON, written by Serialize and read back by Parse. TryInterpret swaps
 * the raw register bytes into a 64-bit working value and applies the operations in Index order. It
 * then turns the low 2 or 4 bytes, or all 8, into the final number plus a byte array for display.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace QuadeDor
{
    internal sealed class DigitalRegisterSettings : RegisterSettingsBase
    {
        internal enum Interpretations
        {
            // Sveiko skaičiaus interpretacija
            TwoBytes,
            TwoBytesSigned,
            FourBytes, // Ilgas sveikas skaičius
            FourBytesSigned,
            FourBytesFloating, // Ilgas plūduriuojančiu skaičiumi
            EightBytes, // Ilgesnis sveikas skaičius
            EightBytesSigned,
            EightFloating, // Ilgesnis plūduriuojančiu skaičiumi
        }

        [JsonProperty]
        internal readonly Interpretations Mode;
        [JsonProperty]
        internal readonly ReverseOperation[] ReverseOperations;
        [JsonProperty]
        internal readonly ShiftOperation[] ShiftOperations;
        [JsonProperty]
        internal readonly BitMaskOperation[] MaskOperations;

        /// <summary>
        /// Defaults to one unsigned 16-bit register with no operations. The empty arrays matter
        /// because TryInterpret builds a list from them and would throw on null.
        /// </summary>
        internal DigitalRegisterSettings()
            : base()
        {
            Mode = Interpretations.TwoBytes;
            ReverseOperations = new ReverseOperation[0];
            ShiftOperations = new ShiftOperation[0];
            MaskOperations = new BitMaskOperation[0];
        }

        /// <summary>
        /// Stores the arrays by reference, so the caller must pass non-null arrays and later
        /// changes to them show up here.
        /// </summary>
        internal DigitalRegisterSettings(
            Interpretations mode,
            ReverseOperation[] rOps,
            ShiftOperation[] sOps,
            BitMaskOperation[] bOps
        )
            : base()
        {
            Mode = mode;
            ReverseOperations = rOps;
            ShiftOperations = sOps;
            MaskOperations = bOps;
        }

        /// <summary>
        /// The number of 16-bit registers the mode spans, always BytesCount divided by two; for
        /// example, FourBytesFloating spans 2 registers and 4 bytes.
        /// </summary>
        internal override ushort RegistersCount
        {
            get
            {
                switch(Mode)
                {
                    case Interpretations.TwoBytes:
                    case Interpretations.TwoBytesSigned: return 1;
                    case Interpretations.FourBytes:
                    case Interpretations.FourBytesSigned:
                    case Interpretations.FourBytesFloating: return 2;
                    case Interpretations.EightBytes:
                    case Interpretations.EightBytesSigned:
                    case Interpretations.EightFloating: return 4;
                    default: throw new InvalidOperationException("Unknown interpretation mode!");
                }
            }
        }

        internal int BytesCount
        {
            get
            {
                switch(Mode)
                {
                    case Interpretations.TwoBytes:
                    case Interpretations.TwoBytesSigned:
                        return 2;
                    case Interpretations.FourBytes:
                    case Interpretations.FourBytesSigned:
                    case Interpretations.FourBytesFloating:
                        return 4;
                    case Interpretations.EightBytes:
                    case Interpretations.EightBytesSigned:
                    case Interpretations.EightFloating:
                        return 8;
                    default: throw new InvalidOperationException("Uknown interpretation mode!");
                }
            }
        }

        /// <summary>
        /// Reverses Serialize: it decodes the Base64, turns the bytes into text with
        /// Encoding.Default, then deserializes the JSON. Null or empty input, and JSON that yields
        /// null, both give default settings. Input that is not valid Base64 throws FormatException.
        /// </summary>
        internal static DigitalRegisterSettings Parse(string source)
        {
            if(string.IsNullOrEmpty(source))
            {
                return new DigitalRegisterSettings();
            }

            string serialized = Encoding.Default.GetString(Convert.FromBase64String(source));
            using(var sr = new StringReader(serialized))
            {
                using(var reader = new JsonTextReader(sr))
                {
                    var ser = JsonSerializer.Create();
                    var result = ser.Deserialize<DigitalRegisterSettings>(reader);
                    return result ?? new DigitalRegisterSettings();
                }
            }
        }

        /// <summary>
        /// Writes this object's JSON properties, then Base64-encodes the Encoding.Default bytes of
        /// that text into a single string that Parse accepts.
        /// </summary>
        internal override string Serialize()
        {
            StringBuilder sb = new StringBuilder();
            using(var sw = new StringWriter(sb))
            {
                using(var writer = new JsonTextWriter(sw))
                {
                    var ser = JsonSerializer.Create();
                    ser.Serialize(writer, this);
                }
            }
            string serialized = sb.ToString();
            return Convert.ToBase64String(Encoding.Default.GetBytes(serialized));
        }

        /// <summary>
        /// Returns false without throwing when the byte count does not match the mode, such as 2
        /// bytes for FourBytes; result is null in that case.
        /// </summary>
        internal override Boolean TryInterpret(byte[] source, out RegisterValue result)
        {
            result = null;
            if(source.Length != BytesCount)
            {
                return false;
            }

            // Shifts, masks and reverses are merged here and later sorted by Index. OrderBy is
            // stable, so operations with an equal Index run shifts first, then masks, then
            // reverses.
            var operations = new List<Operation>(ShiftOperations);
            operations.AddRange(MaskOperations);
            operations.AddRange(ReverseOperations);

            // Swaps the two bytes in each 16-bit pair so that, read little-endian, the first byte
            // of each pair becomes that word's high byte. For FourBytes on a little-endian host,
            // source 12 34 56 78 becomes buffer 34 12 78 56 and reads as 0x56781234, so the first
            // register ends up as the low word.
            byte[] buffer = new byte[source.Length];
            for(int i = 0; i < source.Length; i += sizeof(UInt16))
            {
                buffer[i] = source[i + 1];
                buffer[i + 1] = source[i];
            }

            UInt64 value;
            switch(Mode)
            {
                case Interpretations.TwoBytes:
                case Interpretations.TwoBytesSigned: value = BitConverter.ToUInt16(buffer, 0); break;
                case Interpretations.FourBytes:
                case Interpretations.FourBytesSigned:
                case Interpretations.FourBytesFloating: value = BitConverter.ToUInt32(buffer, 0); break;
                case Interpretations.EightBytes:
                case Interpretations.EightBytesSigned:
                case Interpretations.EightFloating: value = BitConverter.ToUInt64(buffer, 0); break;
                default: return false;
            }

            foreach(var op in operations.OrderBy((op) => op.Index))
            {
                // Each operation receives the width in bytes and the running value and returns the
                // new value, so later operations see earlier results.
                value = op.Operate(buffer.Length, value);
            }

            // Atskiri bendri WORD atvejai
            UInt16 numericalValueW = (UInt16)(value & 0xFFFF);
            // The narrower modes keep only the low 16 or 32 bits, so any higher bits left by
            // operations are dropped. GetBytes gives little-endian order on such a host, and
            // reversing it puts the most significant byte first: for example, 0x1234 becomes 12
            // 34.
            byte[] valueBytesW = BitConverter.GetBytes(numericalValueW);
            byte[] presentationBytesW = valueBytesW.Reverse().ToArray();

            // Atskiri bendri DWORD atvejai
            UInt32 numericalValueDW = (UInt32)(value & 0xFFFFFFFF);
            byte[] valueBytesDW = BitConverter.GetBytes(numericalValueDW);
            byte[] presentationBytesDW = valueBytesDW.Reverse().ToArray();

            // Atskiri bendri QWORD atvejai
            byte[] valueBytesQW = BitConverter.GetBytes(value);
            byte[] presentationBytesQW = valueBytesQW.Reverse().ToArray();

            // The signed and floating modes reinterpret the same bits rather than converting the
            // number: 0xFFFE read as TwoBytesSigned gives -2, and FourBytesFloating reads the 32
            // bits as a single-precision float.
            switch(Mode)
            {
                case Interpretations.TwoBytes:
                    result = new RegisterValue(numericalValueW, source, presentationBytesW);
                    break;
                case Interpretations.TwoBytesSigned:
                    result = new RegisterValue(BitConverter.ToInt16(valueBytesW, 0), source, presentationBytesW);
                    break;
                case Interpretations.FourBytes:
                    result = new RegisterValue(numericalValueDW, source, presentationBytesDW);
                    break;
                case Interpretations.FourBytesSigned:
                    result = new RegisterValue(BitConverter.ToInt32(valueBytesDW, 0), source, presentationBytesDW);
                    break;
                case Interpretations.FourBytesFloating:
                    result = new RegisterValue(BitConverter.ToSingle(valueBytesDW, 0), source, presentationBytesDW);
                    break;
                case Interpretations.EightBytes:
                    result = new RegisterValue(value, source, presentationBytesQW);
                    break;
                case Interpretations.EightBytesSigned:
                    result = new RegisterValue(BitConverter.ToInt64(valueBytesQW, 0), source, presentationBytesQW);
                    break;
                case Interpretations.EightFloating:
                    result = new RegisterValue(BitConverter.ToDouble(valueBytesQW, 0), source, presentationBytesQW);
                    break;
                default: return false;
            }
            return true;
        }
    }
}
