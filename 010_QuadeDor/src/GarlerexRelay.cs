/*
 * Relay node with no packet handling; it is located by its parent controller's address and its own
 * address.
 */
using ITV.Misc;

namespace QuadeDor
{
    class GarlerexRelay : AbstractTreeBase
    {
        internal GarlerexRelay(Msg prms)
            : base(prms)
        { }

        internal override Location GetLocation()
        {
            return new Location(GetParent<GarlerexController>().Address, null, Address);
        }
    }
}
