/*
 * BS5M relay object with a single numbered output (maxNumber 1) whose state is of type Door; the
 * rest of its behaviour comes from UniPassNumberedBase.
 */
using static TorlaRel.DeviceSDK;
using ITV.Misc;

namespace QuadeDor
{
    /// <summary>
    /// Контроллер BioStation
    /// </summary>
    class BS5MRelay : UniPassNumberedBase
    {
        #region - Public -
        public BS5MRelay(Msg prms)
            : base(prms)
        {
            
        }

        protected override byte maxNumber { get { return 1; } }

        protected override StateTypes stateType { get { return StateTypes.Door; } }

        #endregion
    }
}
