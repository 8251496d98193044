/*
 * Holds the settings for reading one, eight or sixteen flag bits from raw register bytes, applying
 * inversion and mask operations in Index order, and carries those settings as Base64-encoded JSON.
 * Serialize produces the string that Parse turns back into an instance. TryInterpret checks the
 * byte count against RegistersCount and builds an unsigned value from the reversed bytes. It then
 * runs every operation on that value and wraps the outcome, the source bytes and the resulting
 * bytes in a RegisterValue. The three fields are readonly and are set by a constructor or by the
 * JSON deserializer through JsonProperty.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace QuadeDor
{
    internal sealed class FlagRegisterSettings : RegisterSettingsBase
    {
        internal enum Interpretations
        {
            OneFlag = 0,
            EightFlags = 1,
            SixteenFlags = 2
        };

        #region Variables

        [JsonProperty]
        internal readonly Interpretations Mode;

        [JsonProperty]
        internal readonly BitMaskOperation[] MaskOperations;

        [JsonProperty]
        internal readonly InversionOperation[] InversionOperations;

        #endregion

        #region Properties

        /// <summary>
        /// Returns how many flag bits the mode exposes, and TryInterpret derives the expected byte
        /// count from it. Any enum value outside the three named ones throws here.
        /// </summary>
        internal override UInt16 RegistersCount
        {
            get
            {
                switch (Mode)
                {
                    case Interpretations.OneFlag:
                        return 1;
                    case Interpretations.EightFlags:
                        return 8;
                    case Interpretations.SixteenFlags:
                        return 16;
                    default:
                        throw new InvalidOperationException("Unknown interpretation mode!");
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// These are the defaults Parse returns for an empty string or a null deserialization: one
        /// flag and no operations, so TryInterpret passes bit 0 through unchanged.
        /// </summary>
        internal FlagRegisterSettings()
        {
            Mode = Interpretations.OneFlag;
            MaskOperations = new BitMaskOperation[0];
            InversionOperations = new InversionOperation[0];
        }
        internal FlagRegisterSettings(Interpretations mode, BitMaskOperation[] bOps, InversionOperation[] iOps)
        {
            Mode = mode;
            MaskOperations = bOps;
            InversionOperations = iOps;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A null or empty source gives the defaults. Text that is not valid Base64 makes
        /// Convert.FromBase64String throw FormatException.
        /// </summary>
        internal static FlagRegisterSettings Parse(string source)
        {
            if (string.IsNullOrEmpty(source))
                return new FlagRegisterSettings();

            // Serialize uses Encoding.Default as well, so both sides decode the JSON text with the
            // same system code page.
            var json = Encoding.Default.GetString(Convert.FromBase64String(source));
            using (var sr = new StringReader(json))
            using (var jsonTextReader = new JsonTextReader(sr))
            {
                var serializer = JsonSerializer.Create();
                var result = serializer.Deserialize<FlagRegisterSettings>(jsonTextReader);
                return result != null ? result : new FlagRegisterSettings();
            }
        }

        internal override string Serialize()
        {
            StringBuilder stringBuilder = new StringBuilder();
            using (var sw = new StringWriter(stringBuilder))
            using (var jsonTextWriter = new JsonTextWriter(sw))
            {
                var serializer = JsonSerializer.Create();
                serializer.Serialize(jsonTextWriter, this);
            }
            return Convert.ToBase64String(Encoding.Default.GetBytes(stringBuilder.ToString()));
        }

        internal override bool TryInterpret(byte[] source, out RegisterValue result)
        {
            result = null;
            // Max(8, count) / 8 gives 1 byte for one or eight flags and 2 bytes for sixteen. Any
            // other length returns false with result left null.
            if (source.Length != Math.Max(8, (int)RegistersCount) / 8)
                return false;

            // Inversions are added first, and OrderBy is stable, so at an equal Index an inversion
            // runs before a mask.
            List<Operation> opList = new List<Operation>(InversionOperations);
            opList.AddRange(MaskOperations);

            // The reversal puts the last source byte at index 0. For source {0x12, 0x34} in
            // sixteen-flag mode, absVal is 0x12 << 8 | 0x34 = 0x1234, so the first source byte is
            // the high one.
            var reversedSource = source.Reverse().ToArray();
            ulong absVal;

            switch (Mode)
            {
                case Interpretations.OneFlag:
                    absVal = (byte)(reversedSource.First() & 0x01);
                    break;
                case Interpretations.EightFlags:
                    absVal = reversedSource.First();
                    break;
                case Interpretations.SixteenFlags:
                    absVal = checked((UInt16)(reversedSource[1] << 8 | reversedSource[0]));
                    break;
                default:
                    return false;
            }

            foreach (var op in opList.OrderBy(op => op.Index))
                absVal = op.Operate(reversedSource.Length, absVal);

            // The value is masked to 16 bits first, so this checked cast cannot overflow.
            var ushVal = checked((UInt16)(absVal & 0xFFFF));

            object value;
            byte[] resultBytes;
            switch (Mode)
            {
                case Interpretations.OneFlag:
                    resultBytes = new byte[] { checked((byte)(absVal & 0x0001)) };
                    value = (absVal & 1) == 1;
                    break;
                case Interpretations.EightFlags:
                    resultBytes = new byte[] { checked((byte)(absVal & 0x00FF)) };
                    value = resultBytes[0];
                    break;
                case Interpretations.SixteenFlags:
                    // On a little-endian host GetBytes yields the low byte first. Reversing it
                    // puts the high byte first, the same order the source bytes use.
                    resultBytes = BitConverter.GetBytes(ushVal).Reverse().ToArray();
                    value = ushVal;
                    break;
                default:
                    return false;
            }

            result = new RegisterValue(value, source, resultBytes);
            return true;
        }

        #endregion
    }
}
