/*
 * Alarm bit for an input: numbers 0 to 7 use user-data byte 0 and higher numbers use byte 1, at
 * bit Number mod 8. For example, 10 gives bit 2 of byte 1.
 */
using ITV.Misc;
using SharpUtils;

namespace QuadeDor
{
    class IntrepidInput : IntrepidArmedSubObj
    {
        internal IntrepidInput(Msg message): base(message)
        {
        }

        protected override bool IsAlarmPacket(IntrepidPacket pollPacket)
        {
            return (pollPacket.PacketUserData[Number < 8 ? 0 : 1] & (1 << (Number % 8))) > 0;
        }
    }
}
