/*
 * Keeps a list of state names for a tree node and publishes it. onInit builds the list from the
 * optional "initial_state" parameter. The add and modify helpers change the list and call
 * sendStates only when it actually changes, sometimes followed by an event message. The class also
 * reads typed values from the node's parameters and exposes the "number" parameter used to pick
 * children by range. onInit must run before any state helper, because they all use the list it
 * creates.
 */
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using SharpUtils;

namespace QuadeDor
{
    abstract class AplTreeBase : TreeBase
    {
        /// <summary>
        /// Null until onInit runs; an empty list is published as the single state NORM.
        /// </summary>
        protected List<string> _currentStates;

        internal AplTreeBase(string id, CreateChildDelegate creator) : base(id, creator, true, false) { }

        internal AplTreeBase(Msg prms) : base(prms) { }
      
        internal void SendSysMessage(string param0)
        {
            base.SendMessage("SYSTEM_MESSAGE", param0);
        }

        protected bool getParamBool(string paramName)
        {
            // Only the exact text "1" counts as true; "true", "yes" or any other text gives false.
            return ItvParams.GetParam(paramName) == "1";
        }

        protected byte getParamByte(string paramName)
        {
            // Keeps the low 8 bits instead of failing on larger values, so 300 becomes 44.
            return (byte)(ItvParams.GetParamAsInt32(paramName) & 0xff);
        }

        protected ushort getParamUShort(string paramName)
        {
            // Keeps the low 16 bits, so 70000 becomes 70000 - 65536 = 4464.
            return (ushort)(ItvParams.GetParamAsInt32(paramName) & 0xffff);
        }        

        protected void addStateAndSend(string state)
        {
            if (!_currentStates.Contains(state))
            {
                _currentStates.Add(state);
                sendStates();
            }
        }

        /// <summary>
        /// With isOn false nothing happens: the state is not removed, and the event goes out only
        /// together with a newly added state.
        /// </summary>
        protected void addStateAndSend(bool isOn, string state, string correspondedEvent = "")
        {
            if (isOn && !_currentStates.Contains(state))
            {
                _currentStates.Add(state);
                sendStates();
                if (!string.IsNullOrWhiteSpace(correspondedEvent))
                {
                    base.SendMessage(correspondedEvent, "");
                }
            }
        }

        internal IEnumerable<T> GetValidChilds<T>(int maxNumber, int minNumber = 0) where T : AplTreeBase
        {
            // Both bounds are inclusive; a child without a "number" parameter makes Number throw.
            return base.FindAllChildren<T>((T c) => c.Number >= minNumber && c.Number <= maxNumber, false);
        }

        /// <summary>
        /// Given states [X_OFF] and isOn true with stateOn X_ON, X_OFF is removed, X_ON added and
        /// the states sent once; the chosen event is sent on every call with a non-blank event
        /// name, even when the states did not change.
        /// </summary>
        protected void modifyBiStateAndSend(bool isOn, string stateOn, string stateOff, string eventOn = "", string eventOff = "")
        {
            string newState = isOn ? stateOn : stateOff;
            string oldState = isOn ? stateOff : stateOn;
            string correspondedEvent = isOn ? eventOn : eventOff;
            bool send = false;
            if (_currentStates.Contains(oldState))
            {
                _currentStates.Remove(oldState);
                send = true;
            }
            if (!_currentStates.Contains(newState))
            {
                _currentStates.Add(newState);
                send = true;
            }
            if (send)
            {
                sendStates();
            }
            if (!string.IsNullOrWhiteSpace(correspondedEvent))
            {
                base.SendMessage(correspondedEvent, "");
            }
        }

        protected void sendStates()
        {
            // Goes through the static TreeBase.SendMessage with a set-state message for this
            // node's CoreType and CoreId, unlike the event helpers, which use the instance
            // SendMessage.
            TreeBase.SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId,
                (_currentStates.Count == 0) ? new string[] { "NORM" } : _currentStates.ToArray()));
        }

        internal byte Number
        {
            get
            {
                if (!ItvParams.ContainsParam("number"))
                {
                    throw new System.InvalidOperationException("Does not have number: " + ItvParams);
                }
                return ItvParams.GetParamAsByte("number");
            }
        }

        protected override void onInit(Msg message)
        {
            _currentStates = new List<string>();
            if (message.ContainsParam("initial_state"))
            {
                // A value such as "A+B+" yields states A and B, because empty pieces are dropped.
                _currentStates.AddRange(message.GetParam("initial_state").Split(new char[] { '+' }, System.StringSplitOptions.RemoveEmptyEntries));
            }
            if ((this is IAplNumbered))
            {
                AplTreeBase parent = this.GetParent<AplTreeBase>();
                // The count covers every child of the parent with this node's CoreType; when it
                // exceeds GetMaxCount, for example 5 such children against a limit of 4, this node
                // deletes itself.
                if (parent.FindAllChildren<TreeBase>(false).Count((c) => c.CoreType == CoreType) > (this as IAplNumbered).GetMaxCount())
                {
                    this.DeleteObject();
                }
            }
        }
        public override void Release()
        {
        }
    }
}
