/*
 * Relay numbered 1 or 2 whose state is read from the Relays group.
 */
using TorlaRel;
using ITV.Misc;

namespace QuadeDor
{
    internal class UniPassRelay : UniPassNumberedBase
    {
        protected override byte maxNumber { get { return 2; } }

        protected override StateTypes stateType { get { return StateTypes.Relays; } }


        public UniPassRelay(Msg prms) : base(prms)
        {
        }


    }
}
