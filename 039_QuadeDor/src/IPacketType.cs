/*
 * Classifies a packet as asynchronous, request or reply; Async is the zero default.
 */
namespace QuadeDor
{
    internal enum PacketType
    {
        Async = 0,
        Request = 1,
        Reply = 2,
    }

    internal interface IPacketType
    {
        PacketType Type { get; }
    }
}
