/*
 * Mirrors one key slot. SetState builds a list of state flags from the slot data and sends the
 * slot name as a single analog parameter. ProcessLog sends the slot's own event, then passes the
 * log to matching keys.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

 using lorvevia.run.Protocol.Impl;
using lorvevia.run.Properties;

using ITV.Misc;

using SharpUtils;

namespace lorvevia.run.Intellect.Objects
{
    internal class Place : IntellectObjectBase
    {
        /// <summary>
        /// Last slot data sent as analog parameters. A refresh clears it so the next update
        /// resends.
        /// </summary>
        private KeyPlace _prevState;

        internal int Id
        {
            get
            {
                return ItvParams.GetParamAsInt32("_id");
            }
        }

        internal Place(Msg prms)
            : base(prms)
        {
        }

        /// <summary>
        /// Flags build up in order. Example: Id "7", FixKey "yes", Error 0, OptoSensor "on" gives
        /// {"HOLD","FIX"}. With OptoSensor "off" it gives {"HOLD","FIX","OFF"}. With Id blank,
        /// FixKey blank, Error 0 and OptoSensor "ON" it gives {"ON"}.
        /// </summary>
        internal void SetState(KeyPlace place)
        {
            var states = new List<string>();

           
            if (!string.IsNullOrWhiteSpace(place.Id))
            {
                states.Add("HOLD");
            }
            
            if (!string.IsNullOrWhiteSpace(place.FixKey) && place.FixKey.ToUpper() == "YES")
            {
                states.Add("FIX");
            }

            if (place.Error != 0)
            {
                states.Add("ERROR");
            }

            if (place.OptoSensor.ToUpper() != "ON")
            {
                states.Add("OFF");
            }
            else if (!states.Any())
            {
                states.Add("ON");
            }

            SendState(states.ToArray());
            updateAnalogParams(place);
        }

        private void updateAnalogParams(KeyPlace place)
        {
            // Unchanged slot data sends nothing.
            if (_prevState != null && _prevState.Equals(place))
                return;

            // delete_previous with count 1 replaces the earlier list with one entry, the slot
            // name. The name value carries a leading space.
            var msg = new Msg(CoreType, CoreId, "ANALOG_PARAMS", string.Empty);
            msg.SetParamInt("delete_previous", 1);
            msg.SetParamInt("ANALOG.count", 1);
            msg.SetParam(string.Format("ANALOG.name.{0}", 0), Resources.KeyMapAnalogParamKey);
            msg.SetParam(string.Format("ANALOG.value.{0}", 0), " " + place.Name);
            msg.SetParam(string.Format("ANALOG.unit.{0}", 0), string.Empty);
            TreeBase.SendMessage(msg);
            _prevState = place;
        }

        /// <summary>
        /// After its own event, the slot hands the log to every key with the same KeyId anywhere
        /// under the Root ancestor, and waits until they finish.
        /// </summary>
        public override async Task ProcessLog(Log log)
        {
            // The slot's own event is sent before any key receives the log.
            await base.ProcessLog(log);
            if (!string.IsNullOrWhiteSpace(log.KeyId))
            {
                await Task.WhenAll(GetParent<Root>().FindAllChildren<Key>(k => k.Id == log.KeyId, true).Select(k => k.ProcessLog(log)));
            }
        }

        protected override void OnRefresh()
        {
            base.OnRefresh();
            _prevState = null;
        }
    }
}
