/*
 * Converts between an int and a short array of its bytes, capped at four bytes. Both directions
 * use the byte order that BitConverter uses on the running machine.
 */
using System;

namespace QuadeDor.torbenia_run.Utils
{
    public static class TorbeniaUtils
    {
        // Const
        private const int BYTES_IN_INT_SIZE = 4;
        
        public static byte[] ConvertIntToSpecifiedLengthBytes(int value, int outputArraySize)
        {
            // A size above 4 is treated as 4. The first bytes are kept, which are the low-order
            // ones on a little-endian machine: 0x01020304 with size 2 gives {0x04, 0x03}.
            outputArraySize = Math.Min(outputArraySize, BYTES_IN_INT_SIZE);

            var outputBytes = new byte[outputArraySize];
            var inputBytes = BitConverter.GetBytes(value);

            Array.Copy(inputBytes, outputBytes, outputArraySize);

            return outputBytes;
        }

        public static int ConvertSpecifiedLengthBytesToInt(byte[] bytes, int inputArraySize)
        {
            if (bytes == null)
            {
                return 0;
            }

            var initialBytes = new[]
            {
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0
            };

            // At most four bytes are copied into a zeroed buffer, so missing upper bytes are zero
            // and never sign-extended: {0xFF} with size 1 gives 255 on a little-endian machine.
            inputArraySize = Math.Min(BYTES_IN_INT_SIZE, Math.Min(bytes.Length, inputArraySize));

            Array.Copy(bytes, initialBytes, inputArraySize);

            return BitConverter.ToInt32(initialBytes, 0);
        }
    }
}
