/*
 * Extension methods that read the leading 2, 4 or 8 bytes of a byte array as a big-endian integer,
 * whatever the host's byte order.
 */
using System;

namespace Protocol
{
    /// <summary>Big-endian (network order) reads of the first bytes of a raw IO value.</summary>
    internal static class ByteOrder
    {
        /// <summary>
        /// Copies only the first size bytes, so the caller's array is never changed. On
        /// little-endian hosts it then reverses them so BitConverter sees them in host order. An
        /// array shorter than size makes Array.Copy throw.
        /// </summary>
        private static byte[] reversed(byte[] raw, int size)
        {
            byte[] bytes = new byte[size];
            Array.Copy(raw, bytes, size);
            if (BitConverter.IsLittleEndian) Array.Reverse(bytes);
            return bytes;
        }

        /// <summary>
        /// Example: bytes 01 02 give 0x0102, that is 258.
        /// </summary>
        internal static ushort GetUInt16Reversed(this byte[] raw) { return BitConverter.ToUInt16(reversed(raw, 2), 0); }
        internal static short GetInt16Reversed(this byte[] raw) { return BitConverter.ToInt16(reversed(raw, 2), 0); }
        internal static uint GetUInt32Reversed(this byte[] raw) { return BitConverter.ToUInt32(reversed(raw, 4), 0); }
        internal static int GetInt32Reversed(this byte[] raw) { return BitConverter.ToInt32(reversed(raw, 4), 0); }
        internal static ulong GetUInt64Reversed(this byte[] raw) { return BitConverter.ToUInt64(reversed(raw, 8), 0); }
        internal static long GetInt64Reversed(this byte[] raw) { return BitConverter.ToInt64(reversed(raw, 8), 0); }
    }
}
