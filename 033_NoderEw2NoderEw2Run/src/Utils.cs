/*
 * Bit and byte helpers: test or set one bit by index, and split an int's low 16 bits into two
 * bytes in either order.
 */
namespace NoderEw2.NoderEw2Run
{
    internal static class BitUtils
    {
        internal static bool GetBit(byte value, int bit) => (value & (1 << bit)) != 0;

        internal static int SetBit(int value, int bit, bool on) => on ? value | (1 << bit) : value & ~(1 << bit);
    }

    internal static class ByteUtils
    {
        /// <summary>
        /// Only the low 16 bits survive: 0x1234 gives {0x34, 0x12} here, and {0x12, 0x34} from
        /// GetHighLowBytes.
        /// </summary>
        internal static byte[] GetLowHighBytes(int value) => new[] { (byte)value, (byte)(value >> 8) };

        internal static byte[] GetHighLowBytes(int value) => new[] { (byte)(value >> 8), (byte)value };
    }
}
