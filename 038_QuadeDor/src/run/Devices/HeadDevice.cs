/*
 * A device tree node that exposes the "id_terminal" value from its ITV parameters.
 */
using ITV.Misc;
using SharpUtils;

namespace QuadeDor.run.Devices
{
    internal class HeadDevice : TreeBase
    {
        internal string TerminalId
        {
            get { return ItvParams.GetParam( "id_terminal" ); }
        }

        public HeadDevice(Msg msg) : base(msg) {}
    }
}
