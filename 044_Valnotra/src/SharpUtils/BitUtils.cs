/*
 * Static bit helpers: GetBit tests one bit, GetBits pulls a run of adjacent bits out of a byte,
 * and each SetBit overload returns its input with one bit set or cleared. Positions are not
 * checked; C# masks int shift counts to their low 5 bits and ulong ones to 6.
 */
namespace SharpUtils
{
    class BitUtils
    {
        internal static bool GetBit(byte b, int pos)
        {
            return (b & (1 << pos)) != 0;
        }

        internal static bool GetBit(int i, int pos)
        {
            return (i & (1 << pos)) != 0;
        }

        internal static int GetBits(byte b, int offset, int count)
        {
            b >>= offset;
            // Builds a mask of count low one-bits by doubling and adding one; for input 180
            // (10110100), offset 2 and count 3, 180 >> 2 gives 45 and 45 & 7 gives 5. Any count
            // below 2 yields mask 1.
            int sum = 1;
            for (int i = 1; i < count; i++)
            {
                sum *= 2;
                sum++;
            }
            b &= (byte)sum;
            return b;
        }


        internal static int SetBit(int b, int index, bool value)
        {
            if (value == true)
            {
                b |= (1 << index);
            }
            else
            {
                b &= ~(1 << index);
            }
            return b;
        }

        internal static uint SetBit(uint b, int index, bool value)
        {
            if (value == true)
            {
                b |= (uint)(1 << index);
            }
            else
            {
                b &= (uint)~(1 << index);
            }
            return b;
        }

        internal static ulong SetBit(ulong b, int index, bool value)
        {
            if (value == true)
            {
                b |= (1UL << index);
            }
            else
            {
                b &= ~(1UL << index);
            }
            return b;
        }
    }
}
