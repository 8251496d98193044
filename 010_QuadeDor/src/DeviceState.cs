/*
 * Holds one primary state plus a set of extra flag states for a device, and raises OnChangeStates
 * only when a call actually changes something. The changing and reading methods are synchronized
 * on the instance, so the event handler runs while that lock is held; GetStates gives handlers a
 * snapshot with the primary state first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor
{
    class DeviceState
    {
        internal DeviceState()
        {
            _multipleStates = new HashSet<string>();
        }
        internal DeviceState(string connectionState)
        {
            PrimaryState = connectionState;
            _multipleStates = new HashSet<string>();
        }

        HashSet<string> _multipleStates;
        internal string PrimaryState { get; private set; }
        internal EventHandler<EventArgs> OnChangeStates;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        internal void AddState(string state)
        {
            // HashSet.Add returns false for a duplicate, so adding a state that is already present
            // raises no event.
            if (_multipleStates.Add(state))
                onChange();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        internal void RemoveState(params string[] states)
        {
            // Removes every listed state in one pass and raises at most one event, and only if at
            // least one of them was present.
            if (_multipleStates.RemoveWhere(s => states.Contains(s)) > 0)
                onChange();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        internal void SetMainState(string state)
        {
            if (PrimaryState != state)
            {
                PrimaryState = state;
                onChange();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        internal string[] GetStates()
        {
            // A null or empty primary state is left out, so the array may hold only flags or be
            // empty.
            if (string.IsNullOrEmpty(PrimaryState))
            {
                return _multipleStates.ToArray();
            }
            return new string[] { PrimaryState }.Concat(_multipleStates).ToArray();   
        }
        
        private void onChange()
        {
            if (OnChangeStates != null)
                OnChangeStates(this, new EventArgs());
        }
    }
}
