/*
 * Base for tree nodes that track a core object's list of states. onInit seeds the list from the
 * initial_state parameter. compareAndSendNewState later replaces the list with a single state and
 * sends a set-state message, but only when that changes something.
 */
using System.Collections.Generic;

using SharpHandlers;
using SharpUtils;
using ITV.Misc;

namespace QuadeDor
{
    internal abstract class BsTreeBase : TreeBase
    {
        protected List<string> _currentStates;

        internal BsTreeBase(string id, CreateChildDelegate creator) : base(id, creator, true, false)
        {
        }

        internal BsTreeBase(Msg prms) : base(prms)
        {
        }

        /// <summary>
        /// Returns false only when the list already holds exactly newState, so ["a","b"] with
        /// newState "a" still sends. onInit must run first, because the list is null until then.
        /// </summary>
        protected bool compareAndSendNewState(string newState)
        {
            if (_currentStates.Contains(newState) && _currentStates.Count == 1)
                return false;
            _currentStates = new List<string> { newState };
            SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, _currentStates.ToArray()));
            return true;
        }

        internal void SendSysMessage(string message)
        {
            SendMessage(new Msg(CoreType, CoreId, "SYSTEM_MESSAGE", string.Format("param0<{0}>", message)));
        }

        protected void sendMessage(string action, string param0 = "")
        {
            Msg msg = new Msg(CoreType, CoreId, action);
            // When param0 is empty, the message goes out with no param0 parameter at all.
            if (!string.IsNullOrEmpty(param0))
            {
                msg.SetParam("param0", param0);
            }
            SendMessage(msg);
        }

        protected override void onInit(Msg message)
        {
            _currentStates = new List<string>();
            if (message.ContainsParam("initial_state"))
            {
                // "a++b" yields ["a","b"] because empty entries are dropped; without the parameter
                // the list stays empty.
                _currentStates.AddRange(message.GetParam("initial_state").Split(new[] { '+' },
                                                                                 System.StringSplitOptions.
                                                                                     RemoveEmptyEntries));
            }
        }

        public override void Release()
        {
        }
    }
}
