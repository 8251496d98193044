/*
 * Computes a 16-bit table-driven CRC over a byte range with the reflected polynomial 0xA001 and
 * start value 0xFFFF, with no final XOR. The static constructor fills the 256-entry table once,
 * before either method runs.
 */
using System;

namespace QuadeDor
{
    internal static class Crc16
    {
        //x^16+x^15+x^2+1 
        private static readonly ushort _polynomial = 0xA001;
        private static readonly ushort _initialValue = 0xFFFF;
        /// <summary>
        /// Static field initializers run before this body, so _polynomial is already set here. Each
        /// entry is the CRC of byte i alone, shifted out bit by bit from zero.
        /// </summary>
        static Crc16()
        {
            _table = new ushort[256];
            for (UInt16 i = 0; i < _table.Length; ++i)
            {
                ushort value = 0;
                ushort temp = i;
                for (byte j = 0; j < 8; ++j)
                {
                    if (((value ^ temp) & 0x0001) != 0)
                    {
                        value = (ushort)((value >> 1) ^ _polynomial);
                    }
                    else
                    {
                        value >>= 1;
                    }
                    temp >>= 1;
                }
                _table[i] = value;
            }
        }
        //Computes checksum for specified byte array
        internal static ushort ComputeChecksum(byte[] bytes, int startIndex, int count)
        {
            ushort crc = _initialValue;
            // The range is not checked. With count 0 the loop is skipped and 0xFFFF is returned.
            int ind = startIndex + count;
            for (int i = startIndex; i < ind; ++i)
            {
                byte index = (byte)(crc ^ bytes[i]);
                crc = (ushort)((crc >> 8) ^ _table[index]);
            }
            return crc;
        }
        internal static byte[] ComputeChecksumBytes(byte[] bytes, int startIndex, int count)
        {
            // The byte order follows BitConverter, so on little-endian machines the low byte comes
            // first.
            return BitConverter.GetBytes(ComputeChecksum(bytes, startIndex, count));
        }
        //Precomputed lookup table
        private static ushort[] _table;
    }
}
