/*
 * Input line numbered 1 to 6 whose state is read from the Inputs group.
 */
using TorlaRel;
using ITV.Misc;

namespace QuadeDor
{
    internal class UniPassInput : UniPassNumberedBase
    {
        protected override byte maxNumber { get { return 6; } }

        protected override StateTypes stateType { get { return StateTypes.Inputs; } }

        public UniPassInput(Msg prms) : base(prms)
        {
        }
    }
}
