/*
 * Sets the line's cable substate from the poll answer's INPUTINFO byte, then hands the state on
 * for comparison and processing.
 */
using ITV.Misc;
using SharpUtils.Packets;

namespace QuadeDor
{
    /// <summary>
    /// Line of the IntrepidMTP device.
    /// </summary>
    internal class IntrepidLineMTP : IntrepidSubObj
    {        
        internal IntrepidLineMTP(Msg message) : base(message) { }        

        #region IntrepidObj
        protected override void processPollEvent(IntrepidPacket pollPacket)
        {
            MultiState.ChangeSubState(SubStateMasks.Cable, (pollPacket.PacketUserData[(int)ProtocolMTP.INPUTINFO] & (Number == 0 ? 0x01 : 0x02)) > 0);

            MultiState.ComparePrevAndProcessToCore();
        }
        #endregion
    }
}
