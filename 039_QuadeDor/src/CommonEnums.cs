/*
 * Small protocol enumerations; in WorkMode, Autonomous is an alias of Full, so both are zero and
 * compare equal.
 */
namespace QuadeDor
{
    internal enum SpxDbType
    {
        Internal = 1,
        External = 3,
    }

    internal enum OpReqDirection
    {
        OpExit = 0x10,
        OpEntry = 0x20,
    }

    internal enum WorkMode
    {
        Full,
        Autonomous = Full,
        Monitoring1,
        Monitoring2,
    }
}
