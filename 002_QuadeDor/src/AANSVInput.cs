/*
 * Gives SVInputBase a fixed unit number of 0 and the LUNCAA unit type; all other behaviour comes
 * from the base class built from the Msg.
 */
using ITV.Misc;

namespace QuadeDor
{
    internal class AANSVInput: SVInputBase
    {
        internal AANSVInput(Msg msg)
            : base(msg)
        {
        }
        internal override byte UNumber
        {
            get
            {
                return 0;
            }
        }

        internal override SDK.LUNs UType
        {
            get
            {
                return SDK.LUNs.LUNCAA;
            }
        }
    }
}
