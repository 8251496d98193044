/*
 * Fixed-field packet that the server's keep-alive loop sends on each interval.
 */
namespace QuadeDor
{
    class KeepAlivePacket : Protocol.Packet
    {
        internal KeepAlivePacket():base("ST", "N", MsgSTNotices.KEEP_ALIVE, "N", "N", "N") { }
    }
}
