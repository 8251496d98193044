/*
 * Base for the module's tree objects, adding two things to TreeBase. On init it deletes any object
 * that did not come from the root or a rule and is not flagged is_system, and shows a warning
 * dialog. It also keeps a set of monitoring states and sends the whole set to the core whenever
 * the set changes. addState merges into the set, setState replaces it and removeState drops one
 * entry; each returns true only when the set changed and a message was sent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ITV.Misc;
using QuadeDor.torbenia_run.Properties;
using QuadeDor.torbenia_run.Utils;
using SharpUtils;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    abstract class TorbeniaTreeBase : TreeBase
    {
        /// <summary>
        /// Состояния мониторинга
        /// </summary>
        private HashSet<string> _states;

        internal TorbeniaTreeBase(string id, CreateChildDelegate creator, bool deleteOnDisable = true) : base(id, creator, deleteOnDisable, false)
        {
        }

        internal TorbeniaTreeBase(Msg prms) : base(prms)
        {
        }
        
        protected override void onInit(Msg message)
        {
            base.onInit(message);

            // Every init starts with an empty state set, and the state helpers below use it.
            _states = new HashSet<string>();

            // Only objects from other sources that lack is_system are deleted, which is why the
            // builder and objects created by the module set is_system.
            bool needDelete = message.SourceType != TorbeniaDeviceType.ROOT && message.SourceType != TorbeniaDeviceType.RULE && !ItvParams.GetParamAsBool("is_system");
            if (needDelete)
            {
                Msg deleteMessage = CoreMessageHelper.GetDeleteObjectMessage(CoreType, CoreId);
                CoreMessageSender.Send(deleteMessage);

                // MessageBox.Show blocks the calling thread until the user closes the dialog.
                MessageBox.Show(Resources.ManualAdditionWarning);
            }
        }

        protected bool removeState(string stateToRemove)
        {
            if (_states.Remove(stateToRemove))
            {
                sendStates();
                return true;
            }
            return false;
        }

        protected bool addState(string newState)
        {
            return addState(new List<string> { newState });
        }

        protected bool addState(List<string> newStates)
        {
            if (newStates == null)
            {
                Log.Error("Empty states list: adding failed");
                return false;
            }

            // Works on a copy so the old set is still there to compare with.
            var newStatesAsHashSet = new HashSet<string>(_states);

            foreach (string s in newStates)
            {
                newStatesAsHashSet.Add(s);
            }

            // Because the copy only grows, a message goes out only when at least one new state was
            // added.
            bool needSending = newStatesAsHashSet.Except(_states).Any() ||
                _states.Except(newStatesAsHashSet).Any();

            if (needSending)
            {
                _states = newStatesAsHashSet;
                sendStates();
            }

            return needSending;
        }

        protected bool setState(string newState)
        {
            return setState(new List<string> { newState });
        }

        protected bool setState(List<string> newStates)
        {
            if (newStates == null)
            {
                Log.Error("Empty states list: setting failed");
                return false;
            }

            var newStatesAsHashSet = new HashSet<string>(newStates);

            // Any difference in either direction counts; for example, with current states A and B,
            // setState with just A sends the set A.
            bool needSending = newStatesAsHashSet.Except(_states).Any() ||
                 _states.Except(newStatesAsHashSet).Any();

            if (needSending)
            {
                _states = newStatesAsHashSet;
                sendStates();
            }

            return needSending;
        }




        private void sendStates()
        {
            // Sends the full current set, not just the change.
            SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, _states.ToArray()));
        }
    }
}
