/*
 * Treats bit Number of user-data byte 54 as this auxiliary's alarm; for example, Number 3 tests
 * mask 0x08.
 */
using ITV.Misc;
using SharpUtils;

namespace QuadeDor
{
    class IntrepidAuxiliary : IntrepidArmedSubObj
    {
        internal IntrepidAuxiliary(Msg message) : base(message) { }

        protected override bool IsAlarmPacket(IntrepidPacket pollPacket)
        {
            return (pollPacket.PacketUserData[54] & (1 << Number)) > 0;
        }
    }
}
