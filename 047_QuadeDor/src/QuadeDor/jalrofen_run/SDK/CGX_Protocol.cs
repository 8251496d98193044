/*
 * Declares int-backed enums for authentication types and modes, numbered from zero in declared
 * order, and two walk-through data kinds with the fixed codes 12 and 13.
 */
using System.Runtime.InteropServices;

namespace QuadeDor.jalrofen_run.SDK
{
    enum AuthenticationTypes : int
    {
        Finger1N,
        Finger11,
        FingerCard,
        Card,
        Password,
        Face1N,
        Face11
    }

    enum AuthenticationModes : int
    {
        Unassigned,
        Attendance,
        Leave,
        Access,
        Out,
        In
    }

    enum WalkThroughType : int
    {
        ImageJpeg	= 12,
        Template	= 13,
    }
}
