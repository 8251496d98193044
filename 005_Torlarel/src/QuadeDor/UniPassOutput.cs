/*
 * Output line numbered 1 to 6 whose state is read from the Outputs group.
 */
using TorlaRel;
using ITV.Misc;

namespace QuadeDor
{
    internal class UniPassOutput : UniPassNumberedBase
    {
        protected override byte maxNumber { get { return 6; } }

        protected override StateTypes stateType { get { return StateTypes.Outputs; } }

        public UniPassOutput(Msg prms) : base(prms)
        {
        }
    }
}
