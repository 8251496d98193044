/*
 * Eight-relay output: the state is user-data byte 0, and bit Number of it belongs to this relay.
 */
using ITV.Misc;

namespace QuadeDor
{
    class IntrepidRelay8 : IntrepidRelayBase
    {
        internal IntrepidRelay8(Msg message)
            : base(message)
        {
        }

        protected override ushort GetUserDataFromPacket(IntrepidPacket pollPacket)
        {
            return pollPacket.PacketUserData[0];
        }
    }
}
