/*
 * Reverses the order of bits, bytes, 16-bit words or 32-bit halves within unsigned integers. Each
 * public overload widens its argument to UInt64 and hands the width to a private loop. The loop
 * takes units from the low end of the source and appends them to the low end of a growing result,
 * and the overload then narrows it back with a checked cast. The loop builds exactly width units,
 * so the result has no bits above that width and the checked cast cannot overflow.
 */
using System;

namespace QuadeDor
{
    static class BinaryUtils
    {
        /// <summary>
        /// Runs bytesCount × 8 times, each pass shifting result left and appending the source's
        /// lowest bit, so the first bit taken ends up highest. With one byte, 0x01 becomes 0x80 and
        /// 0x0F becomes 0xF0.
        /// </summary>
        private static UInt64 bitReverse(UInt64 source, int bytesCount)
        {
            UInt64 result = 0;
            int i = 0;
            while (i < bytesCount << 3)
            {
                result <<= 1;
                result |= source & 1;

                ++i;
                source >>= 1;
            }

            return result;
        }
        // ==================================================================================
        // ==================================================================================
        internal static Byte BitReverse(Byte source)
        {
            var reversedValue = bitReverse(source, sizeof(Byte));
            return checked((Byte)reversedValue);
        }
        // ========================
        internal static UInt16 BitReverse(UInt16 source)
        {
            var reversedValue = bitReverse(source, sizeof(UInt16));
            return checked((UInt16)reversedValue);
        }
        // ========================
        internal static UInt32 BitReverse(UInt32 source)
        {
            var reversedValue = bitReverse(source, sizeof(UInt32));
            return checked((UInt32)reversedValue);
        }
        // ========================
        internal static UInt64 BitReverse(UInt64 source)
        {
            var reversedValue = bitReverse(source, sizeof(UInt64));
            return checked((UInt64)reversedValue);
        }
        // ==================================================================================
        // ==================================================================================
        private static UInt64 byteReverse(UInt64 source, int bytesCount)
        {
            UInt64 result = 0;
            int i = 0;
            while (i < bytesCount)
            {
                result <<= 8;
                result |= source & 0xFF;

                ++i;
                source >>= 8;
            }

            return result;
        }
        // ========================
        internal static Byte ByteReverse(Byte source)
        {
            var reversedValue = byteReverse(source, sizeof(Byte));
            return checked((Byte)reversedValue);
        }
        // ========================
        internal static UInt16 ByteReverse(UInt16 source)
        {
            var reversedValue = byteReverse(source, sizeof(UInt16));
            return checked((UInt16)reversedValue);
        }
        // ========================
        internal static UInt32 ByteReverse(UInt32 source)
        {
            var reversedValue = byteReverse(source, sizeof(UInt32));
            return checked((UInt32)reversedValue);
        }
        // ========================
        internal static UInt64 ByteReverse(UInt64 source)
        {
            var reversedValue = byteReverse(source, sizeof(UInt64));
            return checked((UInt64)reversedValue);
        }
        // ==================================================================================
        // ==================================================================================
        private static UInt64 wordReverse(UInt64 source, int wordsCount)
        {
            UInt64 result = 0;
            int i = 0;
            while (i < wordsCount)
            {
                result <<= 16;
                result |= source & 0xFFFF;

                ++i;
                source >>= 16;
            }

            return result;
        }
        // ========================
        internal static UInt32 WordReverse(UInt32 source)
        {
            var reversedValue = wordReverse(source, 2);
            return checked((UInt32)reversedValue);
        }
        // ========================
        internal static UInt64 DoubleWordReverse(UInt64 source)
        {
            UInt64 result = 0;
            int i = 0;
            while (i < 2)
            {
                result <<= 32;
                result |= source & 0xFFFFFFFF;

                ++i;
                source >>= 32;
            }

            return result;
        }
        // ==================================================================================
        // ==================================================================================
    }
}
