using System;
using System.Runtime.InteropServices;

namespace QuadeDor
{
    /// <summary>user32 calls MiroNor uses to size its control and put it into the host window (Windows only).</summary>
    internal static class NativeMethods
    {
        [StructLayout(LayoutKind.Sequential)]
        internal struct RECT
        {
            public int Left, Top, Right, Bottom;
        }

        internal enum GWLParameter
        {
            GWL_EXSTYLE = -20,
            GWL_HWNDPARENT = -8
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);

        [DllImport("user32.dll")]
        internal static extern int SetWindowLong(IntPtr hWnd, GWLParameter index, int newLong);
    }
}
