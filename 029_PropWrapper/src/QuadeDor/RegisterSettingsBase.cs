/*
 * Defines the contract every register setting meets: serialize itself, report its register count
 * and try to turn raw bytes into a RegisterValue. It also defines nested operations that transform
 * an unsigned 64-bit value. Each operation carries an Index that orders it, a Clone that copies
 * its settings under a new index, and Operate, which takes the register width in bytes and the
 * value. Shift and inversion trim their result to that width, and reverse modes rebuild the value
 * over it. Mask operations ignore the width. Settings fields are readonly and marked JsonProperty
 * so they round-trip through JSON.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace QuadeDor
{
    internal abstract class RegisterSettingsBase
    {
        internal abstract string Serialize();
        internal abstract UInt16 RegistersCount { get; }
        internal abstract bool TryInterpret(byte[] source, out RegisterValue result);

        /// <summary>
        /// Operations compare by Index alone. Compare ignores the instance it is called on, and a
        /// null argument throws NullReferenceException.
        /// </summary>
        internal abstract class Operation : IComparer<Operation>
        {
            [JsonProperty]
            internal readonly int Index;

            /// <summary>
            /// Clone yields a new operation with the same settings and the given index, and leaves
            /// the original unchanged because all its fields are readonly.
            /// </summary>
            internal abstract Operation Clone(int index);
            /// <summary>
            /// bytesCount is the register width in bytes, and source holds the value in its low
            /// bits.
            /// </summary>
            internal abstract ulong Operate(int bytesCount, ulong source);

            /// <summary>
            /// Index 0 is the default, and the subclass parameterless constructors rely on it.
            /// </summary>
            public Operation()
            {
                Index = 0;
            }
            protected Operation(int index)
            {
                Index = index;
            }

            public int Compare(Operation x, Operation y)
            {
                return x.Index.CompareTo(y.Index);
            }
        }

        internal sealed class ShiftOperation : Operation
        {
            internal enum Directions { Left = 0, Right = 1 }

            #region Variables

            [JsonProperty]
            internal readonly Directions Direction;
            [JsonProperty]
            internal readonly int Count;

            #endregion

            #region Constructors

            public ShiftOperation()
            {
                Direction = Directions.Left;
                Count = 1;
            }
            internal ShiftOperation(int index, Directions dir, int count)
                : base(index)
            {
                Direction = dir;
                // A zero or negative count becomes 1, so count 0 still shifts by one bit.
                Count = (count >= 1 ? count : 1);
            }

            #endregion

            #region Methods

            internal override Operation Clone(int index)
            {
                return new ShiftOperation(index, Direction, Count);
            }

            /// <summary>
            /// Example: with bytesCount 1 and source 0x81, a left shift by 1 gives 0x102, which the
            /// mask trims to 0x02.
            /// </summary>
            internal override ulong Operate(int bytesCount, ulong source)
            {
                switch (Direction)
                {
                    case Directions.Left:
                        // C# uses only the low six bits of a ulong shift count, so Count 64 shifts
                        // by 0 and Count 65 by 1.
                        source <<= Count;
                        break;
                    case Directions.Right:
                        source >>= Count;
                        break;
                    default:
                        throw new InvalidOperationException(string.Format(
                            "Unexpected Shift operation direction '{0}'!", Direction));
                }

                // Builds a mask of bytesCount bytes of 0xFF: a width of 2 gives 0xFFFF, 8 or more
                // gives all ones, and 0 gives zero, which clears the result.
                ulong mask = 0;
                for (int i = 0; i < bytesCount; i++)
                {
                    mask <<= 8;
                    mask |= 0xFF;
                }

                return (source & mask);
            }

            #endregion
        }
        internal sealed class ReverseOperation : Operation
        {
            internal enum Modes
            {
                OverallPerBytes = 0,
                OverallPerBits = 1,
                BitsInBytes = 2,
                BitsInWords = 3,
                BytesInWords = 4,
                BytesInDoubleWords = 5,
                WordsInDoubleWords = 6,
                BitsInDoubleWords = 7,
                DoubleWords = 8
            }

            #region Variables

            [JsonProperty]
            internal readonly Modes Mode;

            #endregion

            #region Constructors

            public ReverseOperation()
            {
                Mode = Modes.OverallPerBits;
            }
            internal ReverseOperation(int index, Modes mode)
                : base(index)
            {
                Mode = mode;
            }

            #endregion

            #region Methods

            internal override Operation Clone(int index)
            {
                return new ReverseOperation(index, Mode);
            }

            /// <summary>
            /// Apart from DoubleWords and unknown modes, the result is built up from zero over the
            /// low bytesCount bytes, so any higher source bits are dropped.
            /// </summary>
            internal override ulong Operate(int bytesCount, ulong source)
            {
                ulong result = 0;

                switch (Mode)
                {
                    case Modes.OverallPerBytes:     // 01 09 AB FF -> FF AB 09 01
                        // Takes the low byte off source and pushes it into result from the bottom,
                        // so after bytesCount steps the byte order is mirrored. The example shown
                        // assumes bytesCount 4.
                        for (int i = 0; i < bytesCount; i++)
                        {
                            result <<= 8;
                            result |= (byte)(source & 0xFF);
                            source >>= 8;
                        }
                        break;
                    case Modes.OverallPerBits:
                        // Does the same one bit at a time: with bytesCount 1, 0x01 becomes 0x80
                        // and 0x06 becomes 0x60.
                        for (int i = 0; i < bytesCount * 8; i++)
                        {
                            result <<= 1;
                            result |= (byte)(source & 0x01);
                            source >>= 1;
                        }
                        break;
                    case Modes.BitsInBytes:         // 01 09 AB FF -> 80 90 D5 FF
                        // Each byte at offset 8*i goes through BitReverse and returns to the same
                        // offset, so the order of the bytes is kept.
                        for (int i = 0; i < bytesCount; i++)
                            result |= (((ulong)BinaryUtils.BitReverse((byte)((source >> (8 * i)) & 0xFF))) << (8 * i));
                        break;
                    case Modes.BitsInWords:
                        // Steps two bytes at a time over 16-bit chunks. With an odd bytesCount,
                        // the last chunk reaches one byte past bytesCount.
                        for (int i = 0; i < bytesCount; i += 2)
                            result |= (((ulong)BinaryUtils.BitReverse((ushort)((source >> (8 * i)) & 0xFFFF))) << (8 * i));
                        break;
                    case Modes.BytesInWords:        // 01 09 -> 09 01
                        for (int i = 0; i < bytesCount; i += 2)
                            result |= (((ulong)BinaryUtils.ByteReverse((ushort)((source >> (8 * i)) & 0xFFFF))) << (8 * i));
                        break;
                    case Modes.BytesInDoubleWords:  // 01 09 AB FF -> FF AB 09 01
                        // Steps four bytes at a time, and each 32-bit chunk is byte-reversed in
                        // its own place.
                        for (int i = 0; i < bytesCount; i += 4)
                            result |= (((ulong)BinaryUtils.ByteReverse((UInt32)((source >> (8 * i)) & 0xFFFFFFFF))) << (8 * i));
                        break;
                    case Modes.WordsInDoubleWords:  // 01 09 | AB FF -> AB FF 01 09
                        for (int i = 0; i < bytesCount; i += 4)
                            result |= (((ulong)BinaryUtils.WordReverse((UInt32)((source >> (8 * i)) & 0xFFFFFFFF))) << (8 * i));
                        break;
                    case Modes.BitsInDoubleWords:
                        for (int i = 0; i < bytesCount; i += 4)
                            result |= ((((ulong)BinaryUtils.BitReverse((ulong)((source >> (8 * i)) & 0xFFFFFFFF))) >> 32) << (8 * i));
                        break;
                    case Modes.DoubleWords:
                        // Works on the whole source, ignores bytesCount and trims nothing.
                        return BinaryUtils.DoubleWordReverse(source);
                    default: 
                        // An unknown mode passes source through unchanged, whereas shift and mask
                        // operations throw.
                        return source;
                }

                return result;
            }

            #endregion
        }
        internal sealed class BitMaskOperation : Operation
        {
            internal enum Modes { Or = 0, And = 1, Xor = 2 }

            #region Variables

            [JsonProperty]
            internal readonly Modes Mode;

            [JsonProperty]
            internal readonly ulong Mask;

            #endregion

            #region Constructors

            public BitMaskOperation()
            {
                // The default, And with mask 0, clears every bit.
                Mode = Modes.And;
                Mask = 0;
            }
            internal BitMaskOperation(int index, Modes mode, ulong mask)
                : base(index)
            {
                Mode = mode;
                Mask = mask;
            }

            #endregion

            #region Methods

            internal override Operation Clone(int index)
            {
                return new BitMaskOperation(index, Mode, Mask);
            }
            /// <summary>
            /// bytesCount is ignored and the result is not trimmed, so Or can set bits above the
            /// width. For example, Or 0x100 on the one-byte value 0x01 gives 0x101.
            /// </summary>
            internal override ulong Operate(int bytesCount, ulong source)
            {
                switch (Mode)
                {
                    case Modes.Or:
                        return source | Mask; 
                    case Modes.And:
                        return source & Mask;
                    case Modes.Xor:
                        return source ^ Mask;
                    default:
                        throw new InvalidOperationException(string.Format(
                            "Unexpected Mask operation mode '{0}'!", Mode));
                }
            }

            #endregion
        }
        internal sealed class InversionOperation : Operation
        {
            public InversionOperation()
            {
            }
            internal InversionOperation(int index)
                : base(index)
            {
            }

            internal override Operation Clone(int index)
            {
                return new InversionOperation(index);
            }

            /// <summary>
            /// Example: with bytesCount 1 and source 0x0F, ~ gives 0xFFFFFFFFFFFFFFF0, which the
            /// mask trims to 0xF0.
            /// </summary>
            internal override ulong Operate(int bytesCount, ulong source)
            {
                source = ~source;

                ulong mask = 0;
                for (int i = 0; i < bytesCount; i++)
                {
                    mask <<= 8;
                    mask |= 0xFF;
                }

                return (source & mask);
            }
        }
    }
}
