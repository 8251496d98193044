/*
 * Byte enums for an access decision's reason and its status; zero means granted in both.
 */
namespace QuadeDor
{
    internal enum AccessMode : byte 
    {
        Granted = 0x0,
        BlockStudio = 0x1,
        BlockSchedule = 0x2,
        /// <summary>
        /// The shifts give 4, 8 and 16, so with 1 and 2 above each block reason has its own bit.
        /// </summary>
        BlockHoliday = 0x2 << 1,
        BlockAntiPassBack = 0x2 << 2,
        BlockAccessPoint = 0x2 << 3
    };
    internal enum AccessStatus : byte
    {
        Granted = 0x0,
        Denied = 0x1,
        APB = 0x2
    };
} //  QuadeDor
