/*
 * Reads out_of_serv, device_name and present_value for one equipment object on each poll and keeps
 * the info parameters in step. Each changed present value runs through the rule chosen by rule_id.
 * The rule yields state rows, which become STATEn states with one CUSTOM_EVENT per row text, and
 * an indicator row, which becomes a PROGRESS_PARAMS message. With no rule or no matching rows the
 * object goes NORMAL. LastPresentValue and _lastIndicatorValue stop repeat work: a value is
 * processed only when it changes, and progress is sent only when the scaled value changes.
 */
using System.Collections.Generic;
using System.IO.Bacnet;
using System.Linq;
using ITV.Misc;
using QuadeDor.torbenia_run.BacnetLibrary;
using QuadeDor.torbenia_run.Utils;
using SharpUtils;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    /// <summary>
    /// Equipment whose present value is mapped through an optional TorbeniaRule into states and a
    /// progress indicator.
    /// </summary>
    internal abstract class TorbeniaEquipmentRuleBase : TorbeniaEquipmentBase
    {
        #region properties

        internal TorbeniaRule TorbeniaRule
        {
            get
            {
                try
                {
                    // An empty rule_id means no rule, and any exception during the lookup also
                    // gives null, which leads to the NORMAL state.
                    var ruleId = ItvParams.GetParam("rule_id");
                    return ruleId.IsNull()
                        ? null
                        : GetParent<TorbeniaRoot>().FindFirstChild<TorbeniaRule>(r => r.CoreId == ruleId, true);
                }
                catch (System.Exception)
                {
                    return null;
                }
            }
        }

        #endregion

        #region ctor

        protected TorbeniaEquipmentRuleBase(string id, CreateChildDelegate creator, bool deleteOnDisable = true)
            : base(id, creator, deleteOnDisable)
        { }

        protected TorbeniaEquipmentRuleBase(Msg prms) 
            : base(prms)
        { }

        #endregion

        protected override void onSetParams(Msg oldParams)
        {
            base.onSetParams(oldParams);

            // If value isn't out of service
            if (!ItvParams.GetParamAsBool("out_of_serv")
                // and we remember present value
                && LastPresentValue.HasValue)
            {
                // Re-running the cached value makes a changed rule_id take effect without waiting
                // for the device value to change.
                ProcessNewValue(LastPresentValue.Value);
            }
        }

        protected override void onMessage(Msg message)
        {
            base.onMessage(message);

            switch (message.Action)
            {
                case "AUTO":
                    // Called with no value, so present_value is released at priority 1.
                    TrySetPresentValue();
                    break;
            }
        }

        internal override void ReadAllProperties(BacnetObjectId objectId)
        {
            // Runs first so that ObjectId is set before any write.
            base.ReadAllProperties(objectId);

            if (BacnetClient == null)
            {
                OnEmptyBacnetClient();
                return;
            }

            var propValues = BacnetHelper.ReadPropertyForDevice(BacnetClient, BacnetAddress, objectId, Destination,
                HopCount);
            if (propValues == null || propValues.Count == 0)
                return;

            bool isOOV;
            // An out_of_serv string that bool.TryParse rejects counts as out of service; "1" is
            // rejected, so it gives true.
            if (!bool.TryParse(propValues.First(p => p.Key == "out_of_serv").Value, out isOOV))
                isOOV = true;

            var newDeviceParams = new Dictionary<string, object>
            {
                { "device_name",  propValues.First(p => p.Key == "device_name").Value    },
                { "out_of_serv",  isOOV                                                  }
            };

            bool infoNeedUpdate =
                (string)newDeviceParams["device_name"] != ItvParams.GetParam("device_name")
                || isOOV != ItvParams.GetParamAsBool("out_of_serv");

            if (infoNeedUpdate)
                UpdateObject(newDeviceParams);

            // If value is out of service
            if (isOOV)
            {
                // While out of service the present value is neither parsed nor processed, and
                // LastPresentValue keeps its old value.
                if (setState("OUT_OF_SERVICE"))
                    CoreMessageSender.Send(CoreType, CoreId, "OUT_OF_SERVICE");
                return;
            }

            double newPresentValue;
            // Processed only when the value parses and differs from the cached one; the first
            // reading is always processed.
            bool presentValueNeedUpdate =
                double.TryParse(propValues.First(p => p.Key == "present_value").Value, out newPresentValue)
                && (!LastPresentValue.HasValue || !newPresentValue.EqualsTo(LastPresentValue.Value));

            if (presentValueNeedUpdate)
            {
                LastPresentValue = newPresentValue;
                ProcessNewValue(LastPresentValue.Value);
            }
        }

        internal void ProcessNewValue(double val)
        {
            var rule = TorbeniaRule;
            if (rule == null)
            {
                // NORMAL_EVENT is sent only when setState returns true for the NORMAL state.
                if (setState("NORMAL"))
                    CoreMessageSender.Send(CoreType, CoreId, "NORMAL_EVENT");
                return;
            }

            processValueState(rule, val);
            processIndicatorState(rule, val);
        }

        /// <summary>
        /// Clearing the cache makes the next read process its value even when it is unchanged.
        /// </summary>
        internal void ResetPresentValue()
        {
            LastPresentValue = null;
        }

        void processValueState(TorbeniaRule rule, double val)
        {
            var stateRows = rule.GetSuitableStateRows(val);
            if (stateRows == null || stateRows.Count == 0)
            {
                if (setState("NORMAL"))
                    CoreMessageSender.Send(CoreType, CoreId, "NORMAL_EVENT");
                return;
            }

            // State names come from row numbers, so rows 2 and 5 give STATE2 and STATE5.
            var newStates = new List<string>(stateRows.Select(r => $"STATE{r.Number}"));
            if (setState(newStates))
            {
                var texts = new List<string>(stateRows.Select(r => r.Text));
                var msg = new Msg(CoreType, CoreId, "CUSTOM_EVENT");
                // One message object is reused, with param0 overwritten and sent once for each row
                // text.
                foreach (var text in texts)
                {
                    msg.SetParam("param0", text);
                    CoreMessageSender.Send(msg);
                }
            }
        }

        /// <summary>
        /// The last progress value sent; null when no indicator is shown.
        /// </summary>
        private int? _lastIndicatorValue;
        void processIndicatorState(TorbeniaRule rule, double value)
        {
            var indicatorRow = rule.GetSuitableIndicatorRow(value);
            if (indicatorRow == null)
            {
                removeIndicatorState();
                return;
            }

            updateIndicatorState(indicatorRow, value);
        }

        void updateIndicatorState(TorbeniaRuleIndicatorRow indicator, double value)
        {
            // The row maps the value onto its own scale, and that scaled number is what gets
            // compared and sent.
            int newIndicatorValue = indicator.FitValue(value);
            
            // If value the same
            if (_lastIndicatorValue != null && _lastIndicatorValue == newIndicatorValue)
                return;

            var progressMsg = new Msg(CoreType, CoreId, "PROGRESS_PARAMS");
            progressMsg.SetParamInt("value", newIndicatorValue);
            progressMsg.SetParam("color", indicator.GetColorStr);
            // Zero makes the progress indicator visible along with the value and color.
            progressMsg.SetParamInt("hide_progress", 0);
            CoreMessageSender.Send(progressMsg);
            System.Diagnostics.Trace.WriteLine(newIndicatorValue);

            _lastIndicatorValue = newIndicatorValue;
        }

        void removeIndicatorState()
        {
            // A hide message is sent only if an indicator was shown, and the null that follows
            // stops repeat hides.
            if (_lastIndicatorValue == null)
                return;

            var hideProgressMsg = new Msg(CoreType, CoreId, "PROGRESS_PARAMS");
            hideProgressMsg.SetParamInt("hide_progress", 1);
            CoreMessageSender.Send(hideProgressMsg);
            _lastIndicatorValue = null;
        }
    }
}
