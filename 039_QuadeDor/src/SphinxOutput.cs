using System.Collections.Generic;
using ITV.Misc;

namespace QuadeDor
{
    /// <summary>An output of an access point: bit "number" of the device's variable group 21.</summary>
    internal class SphinxOutput : SphinxTreeBase
    {
        private bool? _on;

        internal SphinxOutput(Msg settings) : base(settings)
        {
        }

        internal void OnOutputStates(Dictionary<int, bool> values)
        {
            bool on;
            if (!values.TryGetValue(ItvParams.GetParamAsInt32(Params.NUMBER), out on) || _on == on)
                return;
            _on = on;
            SendMessage(on ? Events.OUTPUT_ON : Events.OUTPUT_OFF, "");
            compareAndSendNewStates(on ? States.ON : States.OFF);
        }
    }
}
