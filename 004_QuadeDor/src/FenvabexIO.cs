/*
 * Base for input and output points. An event sets the single state to On when Param1 > 0 and to
 * Norm otherwise, and sends states only when that changes. An EVENT message with 1 or 0 is sent
 * every time.
 */
using System;
using System.Linq;
using ITV.Misc;

namespace QuadeDor
{
    abstract class FenvabexIO : TreeBase
    {
        internal FenvabexIO(Msg msg, TreeBase parent)
            : base(msg, parent)
        {
            _params = msg;
        }

        internal override void ProcessEvent(DeviceEvent e)
        {
            var state = e.Param1 > 0 ? FenvabexStates.On : FenvabexStates.Norm;
            if (_currentStates.Count != 1 || _currentStates.First() != state)
            {
                _currentStates.Clear();
                _currentStates.Add(state);
                sendStates();
            }
            sendMessage(String.Format(FenvabexEvents.EVENT, e.Param1 > 0 ? 1 : 0), string.Empty);
        }

        protected override int getAddressStage()
        {
            return 2;
        }
    }
}
