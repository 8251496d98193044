/*
 * Base for numbered device channels that turn a shared state report into ACTIVATED or DEACTIVATED
 * messages. Each subclass sets its allowed count and the state group it reads. The channel number
 * comes from the "number" parameter and is re-read on init and whenever parameters change. Both
 * check methods pick this channel's entry by Number and send the new state only when
 * compareAndSendNewState returns true.
 */
using TorlaRel;
using ITV.Misc;
using SharpUtils;
using System.Collections.Generic;

namespace QuadeDor
{
    internal abstract class UniPassNumberedBase : BsTreeBase
    {
        internal byte? Number { get; private set; }
        protected abstract byte maxNumber { get; }
        protected abstract StateTypes stateType { get; }
        public UniPassNumberedBase(Msg prms) : base(prms)
        {
            this.updateNumber(prms);
        }

        /// <summary>
        /// Accepts 1 up to the smaller of maxNumber and 8; a missing, non-numeric, zero or too
        /// large value falls back to 1, so Number has a value from construction on.
        /// </summary>
        private void updateNumber(Msg parameters)
        {
            var numberString = parameters.GetParam("number");
            byte number;
            if (!string.IsNullOrWhiteSpace(numberString) && byte.TryParse(numberString, out number) && number > 0 && number <= this.maxNumber && number <= 8)
            {
                this.Number = number;
            }
            else
            {
                this.Number = 1;
            }
        }

        protected override void onInit(Msg message)
        {
            base.onInit(message);
            this.updateNumber(message);
        }
        protected override void onSetParams(Msg oldParams)
        {
            base.onSetParams(oldParams);
            this.updateNumber(ItvParams);
        }

        internal void CheckState(Dictionary<StateTypes, byte> allStates)
        {
            byte state;
            if (allStates.TryGetValue(this.stateType, out state))
            {
                // Shift binds looser than subtraction, so this tests bit Number-1: with Number 3
                // the mask is 0x04, and a state of 0x05 counts as active.
                var isActive = (state & (1 << this.Number.Value - 1)) != 0;
                if(this.compareAndSendNewState(isActive ? ActionStates.ACTIVATED.ToString() : ActionStates.DEACTIVATED.ToString()))
                {
                    base.SendMessage(isActive ? ActionStates.ACTIVATED.ToString() : ActionStates.DEACTIVATED.ToString());
                }
            }

        }

        /// <summary>
        /// Door ignores Number, the other groups index their array at Number-1, and an unlisted
        /// state group sends nothing.
        /// </summary>
        internal void CheckStateSDK(TorlaRel.DeviceSDK.DSDK_RELAY_STATE relays_state)
        {
            bool state;
            switch (this.stateType)
            {
                case StateTypes.Door:
                    state = relays_state.door == TorlaRel.DeviceSDK.DSDKRelayState.DSDK_RelayState_Opened;
                    break;
                case StateTypes.Relays:
                    state = relays_state.relays[this.Number.Value - 1] == TorlaRel.DeviceSDK.DSDKRelayState.DSDK_RelayState_Opened;
                    break;
                case StateTypes.Inputs:
                    state = relays_state.in_state[this.Number.Value - 1] == TorlaRel.DeviceSDK.DSDKRelayState.DSDK_RelayState_Opened;
                    break;
                case StateTypes.Outputs:
                    state = relays_state.out_state[this.Number.Value - 1] == TorlaRel.DeviceSDK.DSDKRelayState.DSDK_RelayState_Opened;
                    break;
                default:
                    return;
            }
            if (this.compareAndSendNewState(state ? ActionStates.ACTIVATED.ToString() : ActionStates.DEACTIVATED.ToString()))
            {
                base.SendMessage(state ? ActionStates.ACTIVATED.ToString() : ActionStates.DEACTIVATED.ToString());
            }
        }
    }
}
