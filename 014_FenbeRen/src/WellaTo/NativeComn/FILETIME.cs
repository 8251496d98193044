/*
 * Holds a 64-bit COM file time as two 32-bit halves and converts it to a local DateTime.
 */
using System.Runtime.InteropServices;

namespace WellaTo.NativeComn;
/// <summary>
/// The COM file time type.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
internal struct FILETIME
{
    internal uint dwLowDateTime;
    internal uint dwHighDateTime;

    internal DateTime ToDateTime()
    {
        // Rebuilds the 64-bit value, e.g. high 1 and low 5 give 4294967301.
        return DateTime.FromFileTime(((long)dwHighDateTime << 32) + dwLowDateTime).ToLocalTime();
    }
}
