/*
 * Base for tree objects that publish a set of string states. At init it seeds the cached set from
 * the '+'-separated "state" parameter. Afterwards it sends a set-state message only when a new
 * list differs, as a set, from the cached one. New lists come either from a subclass's
 * calculateState or are passed straight to compareAndSendNewStates.
 */
using ITV.Misc;
using SharpUtils;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor.jalrofen_run.IntellectObjects.Base
{
    internal abstract class IntellectBase : TreeBase
    {
        /// <summary>
        /// Null until onInit runs; CheckStatesEqual and compareAndSendNewStates rely on it being
        /// set first.
        /// </summary>
        protected List<string> _currentStates;

        internal IntellectBase(string id, CreateChildDelegate creator)
            : base(id, creator, true, false)
        {
        }

        internal IntellectBase(Msg prms)
            : base(prms)
        {
        }

        protected override void onInit(Msg message)
        {
            _currentStates = new List<string>();
            if (message.ContainsParam("state"))
            {
                // Empty pieces are dropped, so "A+B++C" yields [A, B, C].
                _currentStates.AddRange(message.GetParam("state").Split(new[] { '+' }, System.StringSplitOptions.RemoveEmptyEntries));
            }
        }

        internal bool CheckStatesEqual(List<string> states)
        {
            // Set comparison that ignores order and duplicates: [A, B] equals [B, A, A], while [A]
            // differs from [A, B].
            return states.Except(_currentStates).Count() == 0 && _currentStates.Except(states).Count() == 0;
        }

        /// <summary>
        /// Default returns no states, so calling updateState on a subclass that does not override
        /// this clears any non-empty state.
        /// </summary>
        protected virtual List<string> calculateState()
        {
            return new List<string>();
        }

        protected void updateState()
        {
            compareAndSendNewStates(calculateState());
        }

        internal void SendSystemMessage(string param0)
        {
            SendMessage("SYSTEM_MESSAGE", param0);
        }

        protected void compareAndSendNewStates(List<string> newStates)
        {
            if (!CheckStatesEqual(newStates))
            {
                // The cache takes the caller's list by reference before sending, so a repeat call
                // with an equal list sends nothing.
                _currentStates = newStates;
                SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, newStates.ToArray()));
            }
        }
    }
}
