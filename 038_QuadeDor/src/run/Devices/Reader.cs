/*
 * A reader tree node with no behaviour beyond TreeBase.
 */
using ITV.Misc;
using SharpUtils;

namespace QuadeDor.run.Devices
{
    internal class Reader : TreeBase
    {
        public Reader(Msg msg)
            : base( msg ) {}
    }
}
