/*
 * Decodes user-data byte 36 of each poll reply into Tamper (bit 2), Trap (bit 3) and Util (bit 0),
 * and registers the device with the performance form on init.
 */
using ITV.Misc;
using System;

namespace QuadeDor
{
    class IntrepidDeviceMTP : IntrepidDeviceObj
    {
        internal IntrepidDeviceMTP(Msg message): base(message)
        {
        }

        protected override void processPollEvent(IntrepidPacket pollPacket)
        {
            MultiState.ChangeSubState(SubStateMasks.Tamper, (pollPacket.PacketUserData[36] & 0x04) > 0);
            MultiState.ChangeSubState(SubStateMasks.Trap, (pollPacket.PacketUserData[36] & 0x08) > 0);
            MultiState.ChangeSubState(SubStateMasks.Util, (pollPacket.PacketUserData[36] & 0x01) > 0);
            MultiState.ComparePrevAndProcessToCore();
        }

        protected override void onInit(Msg message)
        {
            base.onInit(message);
            // Invoke runs AddMTP on the form's UI thread with CoreId and the init message's name
            // parameter, which relies on Program.PerformanceFormInst being set.
            Program.PerformanceFormInst.Invoke(new Action<string, string>(Program.PerformanceFormInst.AddMTP), CoreId, message.GetParam("name"));
        }
    }
}
