/*
 * Eight-relay module: one byte of relay data, with tamper in byte 1 of the reply.
 */
namespace QuadeDor
{
    class IntrepidROM8 : IntrepidROM
    {
        protected override byte DataRequestPacketSize { get { return 1; } }

        internal IntrepidROM8(ITV.Misc.Msg message)
            : base(message)
        {
        }

        protected override ushort GetUserDataFromPacket(IntrepidPacket pollPacket)
        {
            return pollPacket.PacketUserData[0];
        }

        protected override void UpdateExtPollData(IntrepidPacket pollPacket)
        {
            ExtPollData[0] = pollPacket.PacketUserData[0];
        }

        protected override System.Collections.Generic.List<byte> ConvertRelayStatesToByteList()
        {
            // Only the low eight bits are sent, so for example 0x1FF packs as 0xFF.
            return new System.Collections.Generic.List<byte>() { (byte)(RelayStates & 0xFF) };
        }
    }
}
