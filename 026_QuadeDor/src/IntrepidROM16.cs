/*
 * Sixteen-relay module: two bytes of relay data with byte 0 as the high byte, and tamper in byte 2
 * of the reply.
 */
using ITV.Misc;
using System;

namespace QuadeDor
{
    class IntrepidROM16 : IntrepidROM
    {
        protected override byte DataRequestPacketSize { get { return 2; } }

        internal IntrepidROM16(Msg message): base(message)
        {
        }

        protected override ushort GetUserDataFromPacket(IntrepidPacket pollPacket)
        {
            // Bytes are swapped before BitConverter, so on a little-endian host 0x12, 0x34 read as
            // 0x1234.
            return BitConverter.ToUInt16(new[] {pollPacket.PacketUserData[1], pollPacket.PacketUserData[0]}, 0);
        }

        protected override void UpdateExtPollData(IntrepidPacket pollPacket)
        {
            ExtPollData[0] = pollPacket.PacketUserData[0];
            ExtPollData[1] = pollPacket.PacketUserData[1];
        }

        protected override System.Collections.Generic.List<byte> ConvertRelayStatesToByteList()
        {
            System.Collections.Generic.List<byte> bytes = new System.Collections.Generic.List<byte>();
            // Packs RelayStates through the shared helper as the new outgoing poll data.
            IntrepidUtils.AppendUShort(bytes, RelayStates);
            return bytes;
        }
    }
}
