/*
 * Extension helpers for binary protocol decoding: reading NUL-terminated strings and big-endian
 * ints from a BinaryReader, turning ints and ushorts into byte sequences with optional reversal
 * and back, and capping a TimeSpan in whole minutes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace QuadeDor.BitUtils
{
    static class ProtocolUtils
    {
        public static string ReadSZString(this BinaryReader reader)
        {
           StringBuilder stringBuilder = new StringBuilder();

            // Stops at the first NUL char, which is consumed but not appended; if the stream ends
            // first, ReadChar throws.
            for (char ch = reader.ReadChar(); ch != 0; ch = reader.ReadChar())
                stringBuilder.Append(ch);

            return stringBuilder.ToString();
        }

        public static int ReadInt32BE(this BinaryReader reader)
        {
            // Operands are evaluated left to right, so the first byte read is most significant: 00
            // 00 01 02 gives 258.
            return reader.ReadByte() << 24 | reader.ReadByte() << 16 | reader.ReadByte() << 8 | reader.ReadByte();
        }
        internal static IEnumerable<byte> ToByteArray(this int number, bool needReverse = false)
        {
            if (!needReverse)
                return BitConverter.GetBytes(number);

            // BitConverter follows the machine's byte order, and reversing flips it.
            return BitConverter.GetBytes(number).Reverse();
        }
        internal static IEnumerable<byte> ToByteArray(this ushort number, bool needReverse = false)
        {
            if (!needReverse)
                return BitConverter.GetBytes(number);

            return BitConverter.GetBytes(number).Reverse();
        }

        internal static int GetIntMinuts(this TimeSpan ts)
        {
            var res = Convert.ToInt32(ts.TotalMinutes);

            // Convert.ToInt32 rounds to the nearest integer; values above 1439, the last minute of
            // a day, are capped, but negatives pass through.
            return res > 1439 ? 1439 : res;
        }
        internal static int ToInt(this IEnumerable<byte> col, int startIndex = 0, bool needReverse = false)
        {
            int res = 0;
            int offset = 0;

            // The first byte taken is least significant, so 01 02 00 00 gives 513; needReverse
            // flips the taken bytes first, and fewer than four bytes yield a smaller value rather
            // than an error.
            var takenVal = needReverse ? col.Skip(startIndex).Take(4).Reverse() : col.Skip(startIndex).Take(4);

            foreach (var val in takenVal)
            {
                res |= val << (8 * offset++);
            }

            return res;
        }
        internal static ushort ToUShort(this IEnumerable<byte> col, int startIndex = 0, bool needReverse = false)
        {
            int res = 0;
            int offset = 0;

            var takenVal = needReverse ? col.Skip(startIndex).Take(2).Reverse() : col.Skip(startIndex).Take(2);

            foreach (var val in takenVal)
            {
                res |= val << (8 * offset++);
            }

            return (ushort)res;
        }

    }
}
