/*
 * Copies data between unmanaged memory and managed arrays or strings for the PC/SC wrappers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace QuadeDor.WinApi
{
    static class ExtensionMarshal
    {
        /// <summary>
        /// Drops the final two terminators and splits on NUL, so an ANSI list R1\0R2\0\0 of length
        /// 7 yields R1 and R2.
        /// </summary>
        internal static IEnumerable<string> GetMultiString(this IntPtr pnt, int lenght)
        {
            var _bytes = new byte[lenght - 2];

            Marshal.Copy(pnt, _bytes, 0, lenght - 2);
            return System.Text.Encoding.ASCII.GetString(_bytes).Split('\x0');
        }

        internal static void FreeGlobal(this IntPtr p)
        {
            Marshal.FreeHGlobal(p);
        }

        /// <summary>
        /// Frees with FreeHGlobal only when needFree is set; blocks owned by the PC/SC service must
        /// instead go to SCardFreeMemory.
        /// </summary>
        internal static byte[] ToArray(this IntPtr p,  int lenght, bool needFree = false)
        {
            byte[] res = new byte[lenght];

            Marshal.Copy(p, res, 0, lenght);
            if (needFree)
            {
                p.FreeGlobal();
            }

            return res;
        }

        /// <summary>
        /// Allocates with AllocHGlobal; the caller must release the returned pointer with
        /// FreeGlobal.
        /// </summary>
        internal static Tuple<IntPtr, int> GetPointerAndLenght(this byte[] ar)
        {
            IntPtr result = Marshal.AllocHGlobal(ar.Length);
            Marshal.Copy(ar, 0, result, ar.Length);

            return new Tuple<IntPtr, int>(result, ar.Length);
        }
    }
}
