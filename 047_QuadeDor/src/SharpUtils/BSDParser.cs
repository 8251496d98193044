/*
 * Packs and unpacks two-digit BCD bytes, throwing ArgumentException above 99 or on a nibble above
 * 9.
 */
using System;

namespace SharpUtils
{
    public static class BSDParser
    {
        public static byte fromBCD(byte x)
        {
            // The upper nibble, named low, holds the tens: 0x42 gives 4 * 10 + 2 = 42.
            byte low = (byte)((x & 0xF0) >> 4);
            byte high = (byte)(x & 0xF);
            if ((low >= 10) || (high >= 10))
            {
                throw new ArgumentException();
            }
            return (byte)(high + 10 * low);
        }

        /*
         * returns x in BCD format
         */
        public static byte toBCD(byte x)
        {
            if (x > 99)
            {
                throw new ArgumentException();
            }
            // For example, 42 gives 2 + (4 << 4) = 0x42.
            return (byte)((x % 10) + (((x / 10)) << 4));
        }
    }
}
