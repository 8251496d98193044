/*
 * Display flags; SetFPS is a four-bit mask (0xF0), not a single bit like the others.
 */
using System;

namespace SharpUtils
{
    [Flags]
    public enum CamShowFlags
    {
        ShowVideo = 0x1,
        UnpackFullSize = 0x2,
        SetFPS = 0xF0
    }
}
