using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SharpUtils
{
    /// <summary>The user32 calls a settings panel makes to take the host window's size and go into it (partial: another
    /// settings part can link this file and add the members it alone uses).</summary>
    internal static partial class PropImports
    {
        internal enum GWLParameter
        {
            GWL_EXSTYLE = -20,
            GWL_HWNDPARENT = -8
        }

        /// <summary>WS_EX_CONTROLPARENT: the host window takes the panel as a child it tabs into.</summary>
        internal const uint GWE_CHILD = 0x00010000;

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left, Top, Right, Bottom;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll")]
        internal static extern int SetWindowLong(IntPtr hWnd, GWLParameter index, int newLong);

        internal static bool TryGetWindowRect(IntPtr hWnd, out Rectangle rect)
        {
            RECT r;
            bool ok = GetWindowRect(hWnd, out r);
            rect = Rectangle.FromLTRB(r.Left, r.Top, r.Right, r.Bottom);
            return ok;
        }
    }
}
