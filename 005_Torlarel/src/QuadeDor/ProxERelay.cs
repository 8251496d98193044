/*
 * Relay node of the device tree that adds nothing but two overrides for its numbered base class: a
 * maximum number of 2 and the Relays state type.
 */
using static TorlaRel.DeviceSDK;

namespace QuadeDor
{
    /// <summary>
    /// Класс представления реле
    /// </summary>
    internal class ProxERelay : UniPassNumberedBase
    {
        /// <summary>
        /// Конструктор 
        /// </summary>
        /// <param name="prms">Ответ USWebProto</param>
        public ProxERelay(ITV.Misc.Msg prms)
            : base(prms)
        {
        }

        protected override byte maxNumber
        {
            get
            {
                return 2;
            }
        }

        protected override StateTypes stateType
        {
            get
            {
                return StateTypes.Relays;
            }
        }
    }
}
