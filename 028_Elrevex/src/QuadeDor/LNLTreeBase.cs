/*
 * Base class for the Elrevex device nodes in the tree. It derives a numeric ElrevexID from the
 * message's SourceId and keeps the node's current list of state names. onInit seeds that list from
 * the "initial_state" parameter. Later updates go through CompareAndSendNewStates, which sends a
 * set-state message only when the set of names changes. An empty list is always reported as
 * LINK_LOST.
 */
using System.Collections.Generic;
using System.Linq;
using ITV.LocalizationForm;
using ITV.Misc;
using QuadeDor.lenelog_run;
using SharpUtils;

namespace QuadeDor
{
    internal abstract class LNLTreeBase : TreeBase
    {
        internal readonly int ElrevexID;
        /// <summary>
        /// Null until onInit runs, so sendStates and CompareAndSendNewStates need onInit to have
        /// been called first.
        /// </summary>
        protected List<string> _currentStates;

        /// <summary>
        /// Used for the tree root, which has no Msg to parse a ElrevexID from, so ElrevexID stays 0.
        /// </summary>
        internal LNLTreeBase(string id, CreateChildDelegate creator) : base(id, creator, true, false)
        {
        }

        internal LNLTreeBase(Msg prms) : base(prms)
        {
            // ElrevexID is the last dot-separated part of SourceId; for example "12.7.45" gives 45.
            // A non-numeric tail gives 0.
            if (!int.TryParse(prms.SourceId.Split(new[] { '.' }).Last(), out ElrevexID))
                ElrevexID = 0;
        }

        internal virtual void preProcessEvent(long eventSubType)
        {
        }

        protected void sendStates(string reason=null)
        {
            // An empty list is reported as LINK_LOST, and that name is also stored in the list
            // itself.
            if (_currentStates.Count == 0)
                _currentStates.Add("LINK_LOST");
            var msg = CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, _currentStates.ToArray());
            if (!string.IsNullOrEmpty(reason))
                msg.SetParam("reason", reason);
            SendMessage(msg);
        }

        internal void CompareAndSendNewStates(List<string> newStates, string reason = null)
        {
            // Compares the lists as sets, ignoring order and repeats, so {A,B} against {B,A,A}
            // sends nothing. The new list is stored by reference, not copied.
            if (newStates.Except(_currentStates).Count() != 0 ||
                _currentStates.Except(newStates).Count() != 0)
            {
                _currentStates = newStates;
                sendStates(reason);
            }
        }

        protected override void onInit(Msg message)
        {
            _currentStates = new List<string>();
            // The '+' character separates names, so "A+B" gives two states. Empty pieces, as in
            // "A++B", are dropped.
            if (message.ContainsParam("initial_state"))
                _currentStates.AddRange(message.GetParam("initial_state").Split(new[] {'+'},
                    System.StringSplitOptions.RemoveEmptyEntries));
            // A message is sent only when no initial state was given; it reports LINK_LOST with
            // the reason "onInit".
            if (_currentStates.Count == 0)
                CompareAndSendNewStates(new List<string> { "LINK_LOST" }, "onInit");
        }

        internal void SendSysMessage(string message)
        {
            SendMessage(new Msg(CoreType, CoreId, "SYSTEM_MESSAGE", $"param0<{message}>"));
        }

        public override void Release()
        {
        }
    }
}
