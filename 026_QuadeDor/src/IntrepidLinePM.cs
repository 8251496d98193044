/*
 * Line sub-device of a PM controller that reads its cable-break flag from byte 55 of the poll
 * reply and reports any state change.
 */
using ITV.COD;
using ITV.Forms;
using ITV.Misc;
using ITV.Misc.Utils;
using QuaroMex.Utils;
using Logger;
using SharpUtils;
using Intrepid3;

namespace QuadeDor
{
    class IntrepidLinePM : IntrepidSubObj
    {
        internal IntrepidLinePM(Msg message)
            : base(message)
        {

        }
        protected override void processPollEvent(IntrepidPacket pollPacket)
        {
            // Number 0 tests mask 1 and any other Number tests mask 2. For example, byte 55 = 0x02
            // sets the flag only for Number 1.
            MultiState.ChangeSubState(SubStateMasks.Cable, (pollPacket.PacketUserData[55] & (this.Number == 0 ? 1 : 2)) > 0);//<! 热线/冷线是否断线
            MultiState.ComparePrevAndProcessToCore(string.Empty);
        }
    }
}
