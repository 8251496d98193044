using System.Text;

namespace BS2Net
{
    public static partial class BS2NetUtils
    {
        /// <summary>
        /// Writes source in the given code page into a native char field of resultLength bytes: at most
        /// resultLength - 1 bytes, the rest zero, so the field stays terminated. A null source writes an empty field.
        /// </summary>
        public static unsafe void StringToEncodedCharArray(string source, sbyte* result, int resultLength, int codePage)
        {
            byte[] bytes = Encoding.GetEncoding(codePage).GetBytes(source ?? string.Empty);
            for (int i = 0; i < resultLength; i++)
                result[i] = (sbyte)(i < bytes.Length && i < resultLength - 1 ? bytes[i] : 0);
        }

        /// <summary>
        /// Reads a native char field up to its first zero (or sourceLength bytes): UTF-8 when the bytes are valid
        /// UTF-8, code page 1252 otherwise.
        /// </summary>
        public static unsafe void CharArrayToString(sbyte* source, int sourceLength, out string result)
        {
            int n = 0;
            while (n < sourceLength && source[n] != 0) n++;
            byte[] bytes = new byte[n];
            for (int i = 0; i < n; i++) bytes[i] = (byte)source[i];
            try { result = new UTF8Encoding(false, true).GetString(bytes); }
            catch (DecoderFallbackException) { result = Encoding.GetEncoding(1252).GetString(bytes); }
        }

        internal static unsafe void Copy(byte* source, BS2NetValueArray<byte> result)
        {
            for (int i = 0; i < result.Count; i++) result[i] = source[i];
        }

        internal static unsafe void Copy(BS2NetValueArray<byte> source, byte* result, int max = int.MaxValue)
        {
            for (int i = 0; i < source.Count && i < max; i++) result[i] = source[i];
        }
    }
}
