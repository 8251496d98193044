/*
 * Command codes placed in the two-byte command field of each frame and matched against replies.
 */
namespace QuadeDor.run
{
    /// <summary>
    /// Стандартные имена событий
    /// </summary>
    abstract class ProtocolConsts
    {
        public const ushort FlushSlaveCommsCmd = 0x0001;
        public const ushort GetSlaveNodeInfCmd = 0x0005;
        public const ushort GetPollRequestCmd = 0x0100;

    }
}
