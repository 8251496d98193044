/*
 * Bit flags that choose the automatic passage directions; In and Out can be combined, and zero
 * turns both off.
 */
using System;

namespace QuadeDor
{
    [Flags]
    internal enum AutoPass
    {
        Disable = 0,
        In = 0x1,
        Out = 0x2,
    }
}
