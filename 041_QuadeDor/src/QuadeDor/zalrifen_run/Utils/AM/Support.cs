/*
 * Pin, Card, Finger and Face each own one bit; None is zero, All holds all four.
 */
using System;

namespace QuadeDor.zalrifen_run.Utils.AM
{
    [Flags]
    internal enum Support
    {
        None,
        Pin = 1,
        Card = 1 << 1,
        Finger = 1 << 2,
        Face = 1 << 3,
        All = Pin | Card | Finger | Face
    }
}
