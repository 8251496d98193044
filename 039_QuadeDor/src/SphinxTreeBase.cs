/*
 * Base for tree nodes that remembers the last state list sent to the core, and sends a set-state
 * message only when a new list differs from it as a set. Server finds the nearest SphinxServer
 * ancestor, or else the node itself.
 */
using System;
using Microsoft.Win32;
using SharpUtils;
using System.Collections.Generic;
using System.Linq;
using ITV.Shared;
using ITV.Misc;
using SharpUtils.Diagnostic;

namespace QuadeDor
{
    internal abstract class SphinxTreeBase : TreeBase
    {
        protected List<string> _currentStates;
        protected SphinxServer Server
        {
            get
            {
                return (GetParent<SphinxServer>() ?? this as SphinxServer);
            }
        }

        public override void Release()
        {
        }
        internal SphinxTreeBase(string id, CreateChildDelegate creator) :
            base(id, creator, true, false)
        {
        }

        internal SphinxTreeBase(Msg prms) :
            base(prms)
        {
        }

        internal void SendSystemMessage(string param0)
        {
            this.SendMessage("SYSTEM_MESSAGE", param0);
        }

        internal void SendMessageEx(Msg msg)
        {
            TreeBase.SendMessage(msg);
        }

        protected override void onInit(Msg message)
        {
            // Must run before any state comparison, because the comparison reads this list.
            _currentStates = new List<string>();
        }

        internal bool CheckStatesEqual(List<string> states)
        {
            // Order and duplicates are ignored: B, A, A equals A, B.
            return states.Except(this._currentStates).Count() == 0 && this._currentStates.Except(states).Count() == 0;
        }

        protected void compareAndSendNewStates(params string[] newStates)
        {
            if (!CheckStatesEqual(newStates.ToList()))
            {
                // The stored list is a new copy, unlike the overload below.
                this._currentStates = newStates.ToList();
                TreeBase.SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, newStates.ToArray()));
            }
        }
        protected void compareAndSendNewStates(List<string> newStates,bool forced=false)
        {
            // forced resends an unchanged list; the caller's list itself is kept, so later changes
            // to it alter the next comparison.
            if (forced || !CheckStatesEqual(newStates))
            {
                this._currentStates = newStates;
                TreeBase.SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, newStates.ToArray()));
            }
        }
    }


}
