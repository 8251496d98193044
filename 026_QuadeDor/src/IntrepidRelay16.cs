/*
 * Sixteen-relay output: reads the state word with byte 0 as the high byte, and the base class
 * tests bit Number of it.
 */
using System;

namespace QuadeDor
{
    class IntrepidRelay16 : IntrepidRelayBase
    {
        internal IntrepidRelay16(ITV.Misc.Msg message)
            : base(message)
        {
        }

        protected override ushort GetUserDataFromPacket(IntrepidPacket pollPacket)
        {
            return BitConverter.ToUInt16(new [] { pollPacket.PacketUserData[1], pollPacket.PacketUserData[0] }, 0);
        }
    }
}
