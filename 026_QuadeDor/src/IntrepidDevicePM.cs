/*
 * Reads Tamper and Trap from bits 2 and 3 of user-data byte 55 and Util from bit 0 of byte 56,
 * then registers with the performance form on init.
 */
using ITV.Misc;
using System;

namespace QuadeDor
{
    class IntrepidDevicePM : IntrepidDeviceObj
    {
        internal IntrepidDevicePM(Msg message): base(message)
        {
        }

        protected override void processPollEvent(IntrepidPacket pollPacket)
        {
            MultiState.ChangeSubState(SubStateMasks.Tamper, (pollPacket.PacketUserData[55] & 0x04) > 0);
            MultiState.ChangeSubState(SubStateMasks.Trap, (pollPacket.PacketUserData[55] & 0x08) > 0);
            MultiState.ChangeSubState(SubStateMasks.Util, (pollPacket.PacketUserData[56] & 0x01) > 0);
            MultiState.ComparePrevAndProcessToCore();
        }

        protected override void onInit(Msg message)
        {
            base.onInit(message);
            // Uses the same AddMTP method as the MTP device, marshalled onto the form's UI thread.
            Program.PerformanceFormInst.Invoke(new Action<string, string>(Program.PerformanceFormInst.AddMTP), CoreId, message.GetParam("name"));
        }
    }
}
