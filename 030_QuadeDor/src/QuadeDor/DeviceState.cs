/*
 * Tracks one primary state for a device plus a set of extra state flags, and raises OnChangeStates
 * when either changes. GetStates returns them as one array with the primary state first, followed
 * by the flags.
 */
namespace QuadeDor
{
    using System;
    using System.Collections.Generic;
    internal class DeviceState
    {
        internal const string CONNECTED = "CONNECTED";
        internal const string DISCONNECTED = "DISCONNECTED";
        internal const string CRACKED = "CRACKED";
        internal const string HELD = "HELD";
        internal const string OPEN_DOOR = "OPEN_DOOR";

        private HashSet<string> _multiplieStates;

        internal string PrimaryState { get; private set; }
        internal EventHandler<EventArgs> OnChangeStates;

        internal DeviceState()
        {
            _multiplieStates = new HashSet<string>();
        }

        internal DeviceState(string connectionState)
        {
            PrimaryState = connectionState;
            _multiplieStates = new HashSet<string>();
        }
        public void AddState(string state)
        {
            // HashSet.Add returns false for a flag that is already present, so no event is raised
            // in that case.
            if (_multiplieStates.Add(state))
            {
                onChange();
            }
        }

        public void RemoveState(string state)
        {
            // Unlike AddState, removal raises the event even if the flag was not present.
            _multiplieStates.Remove(state);
            onChange();
        }


        internal void SetMainState(string state)
        {
            // Setting the same primary state again does nothing and raises no event.
            if (PrimaryState == state)
            {
                return;
            }
            PrimaryState = state;
            onChange();
        }

        internal string[] GetStates()
        {
            // PrimaryState is null for the parameterless constructor; it is treated as an empty
            // first element.
            string text = PrimaryState ?? string.Empty;
            if (_multiplieStates.Count > 0)
            {
                // Joining and then splitting on '|' turns a flag that contains '|' into several
                // elements. For example, CONNECTED with HELD gives the array CONNECTED, HELD.
                text = text + "|" + string.Join("|", _multiplieStates);
            }
            return text.Split('|');
        }

        private void onChange()
        {
            EventHandler<EventArgs> onCh = OnChangeStates;
            if (onCh != null)
            {
                // The event is raised with this instance as sender and empty EventArgs.
                OnChangeStates(this, new EventArgs());
            }
        }
    }
}
