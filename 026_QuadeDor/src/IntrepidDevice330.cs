/*
 * Decodes user-data byte 0: bits 1 to 4 set Tamper, Path, Aux and Service, and bit 0 is the alarm
 * tested by the armed base logic.
 */
using ITV.Misc;

namespace QuadeDor
{
    class IntrepidDevice330 : IntrepidArmedDeviceObj
    {
        internal IntrepidDevice330(Msg message): base(message)
        {
        }

        protected override bool IsAlarmPacket(IntrepidPacket pollPacket)
        {
            return (pollPacket.PacketUserData[0] & 0x01) > 0;
        }

        /// <summary>
        /// The substates are pushed to the core first; the base call then marks communication
        /// normal and runs the arming and alarm-edge handling.
        /// </summary>
        protected override void processPollEvent(IntrepidPacket pollPacket)
        {
            MultiState.ChangeSubState(SubStateMasks.Tamper, (pollPacket.PacketUserData[0] & 0x02) > 0);
            MultiState.ChangeSubState(SubStateMasks.Path, (pollPacket.PacketUserData[0] & 0x04) > 0);
            MultiState.ChangeSubState(SubStateMasks.Aux, (pollPacket.PacketUserData[0] & 0x08) > 0);
            MultiState.ChangeSubState(SubStateMasks.Service, (pollPacket.PacketUserData[0] & 0x10) > 0);
            MultiState.ComparePrevAndProcessToCore();
            base.processPollEvent(pollPacket);
        }
    }
}
