/*
 * Turns fixed-size byte buffers from native structs into text, stopping at the first zero byte.
 */
using System.Text;

namespace TorlaRel.PalmVein6
{
    class Utils
    {
        /// <summary>
        /// Decodes as ASCII up to the first zero byte, or the whole array if there is none, so the
        /// bytes 49, 48, 0 give "10".
        /// </summary>
        public static string stringFromByteArray(byte[] arr)
        {
            var ret_val = string.Empty;
            int eq_0_idx = -1;
            for(int i=0; i < arr.Length; i++)
            {
                if (arr[i] == 0x0) { eq_0_idx = i; break; }
            }
            if (eq_0_idx == -1) ret_val = System.Text.Encoding.ASCII.GetString(arr);
            else ret_val = System.Text.Encoding.ASCII.GetString(arr, 0, eq_0_idx);
            return ret_val;
        }

        /// <summary>
        /// Concatenates each byte's decimal value with no separator before the first zero, so 1,
        /// 12, 0 gives "112".
        /// </summary>
        public static string literalFromByteArray(byte[] arr)
        {
            var ret_val = string.Empty;
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == 0x0) { break; }
                ret_val += string.Format("{0}", arr[i]);
            }
            return ret_val;
        }
    }
}
