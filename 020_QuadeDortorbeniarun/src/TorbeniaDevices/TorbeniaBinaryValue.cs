/*
 * Handles SET and RESET commands for one binary value object by writing 1 or 0 to its present
 * value and reporting success to the core; any other action is only logged.
 */
using System;
using System.IO.Bacnet;
using ITV.Misc;
using QuadeDor.torbenia_run.Utils;
using SharpUtils;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
  class TorbeniaBinaryValue : TorbeniaEquipmentRuleBase
  {
    public TorbeniaBinaryValue(string id, CreateChildDelegate creator, bool deleteOnDisable = true) : base(id, creator, deleteOnDisable) { }
        public TorbeniaBinaryValue(Msg prms) : base(prms) { }

    

    protected override void InitPresentValueRange()
    {
      PresentValueRange = new TorbeniaPresentValueIntRange(MIN_PRESENT_VALUE, MAX_PRESENT_VALUE);
    }

    protected override void onMessage(Msg message)
    {
      base.onMessage(message);

      var action = message.Action;

      if (action == "SET" || action == "RESET")
      {
          setValue(action == "SET");
          return;
      }
        // base.onMessage has already run by this point, so an unsupported action is logged at info
        // level and has no further effect here.
        Log.Info("Unsupported react type {0} for binary value", action);
    }

    private void setValue(bool isSet)
    {
      // true becomes 1 and false becomes 0; the event is sent only when TrySetPresentValue returns
      // true.
      var val = Convert.ToUInt32(isSet);

      var presentValueSet = TrySetPresentValue(val.ToString(), BacnetApplicationTags.BACNET_APPLICATION_TAG_ENUMERATED);

      if (presentValueSet)
        CoreMessageSender.Send(CoreType, CoreId, isSet ? "BIN_VALUE_SET" : "BIN_VALUE_RESET");
    }

    
    private const int MIN_PRESENT_VALUE = 0;
    private const int MAX_PRESENT_VALUE = 1;
  }
}
