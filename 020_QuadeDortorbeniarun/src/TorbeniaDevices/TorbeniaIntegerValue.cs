/*
 * Integer-valued equipment. Its range is the whole Int32 span, so the range check rejects only
 * strings that do not parse as int, including values that overflow it. SET_VALUE writes
 * present_value as a signed integer and sends NEW_VALUE_SET only when that write succeeds; the
 * base class handles its own actions before this switch runs.
 */
using ITV.Misc;
using QuadeDor.torbenia_run.Utils;
using SharpUtils;
using System.IO.Bacnet;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    internal class TorbeniaIntegerValue : TorbeniaEquipmentRuleBase
    {
        #region const

        private const int MIN_PRESENT_VALUE = System.Int32.MinValue,
                         MAX_PRESENT_VALUE = System.Int32.MaxValue;

        #endregion

        #region ctor

        public TorbeniaIntegerValue(string id, CreateChildDelegate creator, bool deleteOnDisable = true)
            : base(id, creator, deleteOnDisable)
        { }

        public TorbeniaIntegerValue(Msg prms)
            : base(prms)
        { }

        #endregion

        protected override void InitPresentValueRange()
        {
            PresentValueRange = new TorbeniaPresentValueIntRange(MIN_PRESENT_VALUE, MAX_PRESENT_VALUE);
        }

        protected override void onMessage(Msg message)
        {
            base.onMessage(message);

            switch (message.Action)
            {
                case "SET_VALUE":
                    // A SET_VALUE message without a present_value parameter sends nothing.
                    if (message.ContainsParam("present_value")
                        && TrySetPresentValue(message.GetParam("present_value"), BacnetApplicationTags.BACNET_APPLICATION_TAG_SIGNED_INT))
                        CoreMessageSender.Send(CoreType, CoreId, "NEW_VALUE_SET");
                    break;

                default:
                    // Every action other than SET_VALUE reaches this log line, including ones the
                    // base class has already handled.
                    Log.Info("Unsupported react type {0} for integer value", message.Action);
                    break;
            }
        }
    }
}
