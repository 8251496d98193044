/*
 * Handles a BACnet analog value whose present value range spans the full double range. It accepts
 * SET_VALUE messages that carry a present_value parameter and confirms success to the core with
 * NEW_VALUE_SET.
 */
using ITV.Misc;
using QuadeDor.torbenia_run.Utils;
using SharpUtils;
using System.IO.Bacnet;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    internal class TorbeniaAnalogValue : TorbeniaEquipmentRuleBase
    {
        // Const
        private const double MIN_PRESENT_VALUE = double.MinValue;
        private const double MAX_PRESENT_VALUE = double.MaxValue;

        // Constructor
        public TorbeniaAnalogValue(string id, CreateChildDelegate creator, bool deleteOnDisable = true) 
            : base(id, creator, deleteOnDisable)
        {
            
        }

        public TorbeniaAnalogValue(Msg prms) : base(prms)
        {
           
        }

        protected override void InitPresentValueRange()
        {
            PresentValueRange = new TorbeniaPresentValueFloatRange(MIN_PRESENT_VALUE, MAX_PRESENT_VALUE);
        }

        protected override void onMessage(Msg message)
        {
            // The base handler runs first for every message, before the action is examined.
            base.onMessage(message);
            string action = message.Action;
            if (action == "SET_VALUE")
            {
                // The value is written with the REAL application tag. NEW_VALUE_SET is sent only
                // when TrySetPresentValue reports success; a missing parameter or a failed set
                // sends nothing.
                if (message.ContainsParam("present_value") 
                    && TrySetPresentValue(message.GetParam("present_value"), BacnetApplicationTags.BACNET_APPLICATION_TAG_REAL))
                {
                    CoreMessageSender.Send(CoreType, CoreId, "NEW_VALUE_SET");
                }
            }
            else
            {
                Log.Info("Unsupported react type {0} for integer value", action);
            }
        }
    }
}
