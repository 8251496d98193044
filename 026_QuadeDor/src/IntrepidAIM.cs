/*
 * Maps bit 0 of user-data byte 2 in each poll reply to the Tamper substate, then passes any state
 * change on to the core.
 */
using ITV.Misc;

namespace QuadeDor
{
    class IntrepidAIM:IntrepidDeviceObj
    {
        internal IntrepidAIM(Msg message): base(message)
        {
        }

        protected override void processPollEvent(IntrepidPacket pollPacket)
        {
            MultiState.ChangeSubState(SubStateMasks.Tamper, (pollPacket.PacketUserData[2] & 1) > 0);
            MultiState.ComparePrevAndProcessToCore();
        }
    }
}
