/*
 * Single relay output under a relay module. ON and OFF requests are handed to the parent module,
 * and each poll shows this relay's bit of the module's state word as the Alarm substate.
 */
using ITV.Misc;
using SharpUtils;

namespace QuadeDor
{
    abstract class IntrepidRelayBase : IntrepidSubObj
    {
        protected abstract ushort GetUserDataFromPacket(IntrepidPacket pollPacket);

        internal IntrepidRelayBase(Msg message): base(message)
        {
        }

        protected override void onMessage(Msg message)
        {
            if (message.Action == "ON" || message.Action == "OFF")
            {
                // The parent module records the new state and rebuilds its outgoing data; every
                // other action is ignored.
                GetParent<IntrepidROM>().ChangeRelayStates(Number, (message.Action == "ON"));
            }
        }

        protected override void processPollEvent(IntrepidPacket pollPacket)
        {
            MultiState.ChangeSubState(SubStateMasks.Alarm, (GetUserDataFromPacket(pollPacket) & (1 << Number)) > 0);
            MultiState.ComparePrevAndProcessToCore();
        }
    }
}
