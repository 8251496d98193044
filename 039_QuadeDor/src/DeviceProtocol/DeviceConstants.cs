/*
 * Device protocol enumerations: 16-bit event codes in the 0xFE06 to 0xFE18 range, database error
 * kinds, configuration change kinds numbered upward from zero, and passage direction.
 */
namespace QuadeDor.DeviceProtocol
{
    internal enum EventType : ushort
    {
        PassDetected = 0xFE06,
        PassDeny = 0xFE07,
        FireUnlocking = 0xFE08,
        FireUnlockEnd = 0xFE09,

        BoxOpened = 0xFE0A,
        BoxClosed = 0xFE0B,


        ApOnlineStatus = 0xFE0C,

        DevAction = 0xFE0D,
        AccessGranted = 0xFE0E,
        CustomStatus = 0xFE0F,

        DoorHeld = 0xFE10,
        CarDetect = 0xFE11,
        // empty generated event, never get over wire
        DoorNotHeld = 0xFE15,

        DingoAnalysis = 0xFE17,

        PassAborted = 0xFE18,
    }

    internal enum DBError
    {
        Duplicate = 0,
        IsNotFound = 1,
        UndefinedBehavior = 2,
    }

    internal enum ChangesType
    {
        DRA = 0,
        TZBindChanged,      
        APRemoved,
        APAdded,
        TZAdded,
        TZRemoved,
        Done,
        Disposed,
        TZChanged,
    }

    /// <summary>
    /// Out is 1 and In is 2 here, the reverse of the AutoPass flag values, so a plain cast between
    /// the two enums swaps the directions.
    /// </summary>
    internal enum Direction
    {
        Undefined   = 0,
        Out         = 1,
        In          = 2,
        Unknown     = 3,
    };
}
