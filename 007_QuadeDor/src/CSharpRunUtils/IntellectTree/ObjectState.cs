/*
 * Holds a set of string state flags behind a lock on the set, with value equality: two instances
 * are equal when they contain the same strings in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CSharpRunUtils.IntellectTree
{
    internal class ObjectState
    {
        private HashSet<string> _states;

        /// <summary>
        /// Duplicate arguments collapse into one entry; no arguments gives an empty state.
        /// </summary>
        public ObjectState(params string[] args)
        {
            _states = new HashSet<string>(args);
        }

        internal bool IsEmpty
        {
            get { lock (_states) return _states.Count == 0; }
        }

        internal int Count
        {
            get { lock (_states) return _states.Count; }
        }

        /// <summary>
        /// Adding an existing state or removing a missing one changes nothing.
        /// </summary>
        public void Add(params string[] state)
        {
            lock (_states)
                foreach (string oneState in state)
                    _states.Add(oneState);
        }

        public void Remove(params string[] states)
        {
            lock (_states)
                foreach (string oneState in states)
                    _states.Remove(oneState);
        }

        public bool Contains(string state)
        {
            lock (_states)
                return _states.Contains(state);
        }
        /// <summary>
        /// Только для использования при выключении и включении
        /// чтобы не пересоздавать состояния объекта при каждом вызове
        /// </summary>
        public override bool Equals(object obj)
        {
            lock (_states)
            {
                ObjectState stateObj = obj as ObjectState;

                if (stateObj == null)
                    return false;

                if (ReferenceEquals(this, stateObj))
                    return true;

                // Set comparison ignores order and duplicates, so states ("a", "b") equal ("b",
                // "a", "a").
                return _states.SetEquals(stateObj._states);
            }
        }

        public string[] ToArray()
        {
            lock (_states)
                return _states.ToArray();
        }

        public override string ToString()
        {
            // The joined order follows HashSet enumeration, which is not defined.
            return string.Join(" | ", ToArray());
        }

        public ObjectState Clone()
        {
            // Copies the states into a new set, so changes to the clone do not affect this object.
            lock(_states)
                return new ObjectState((string[])_states.ToArray().Clone());
        }

        public override int GetHashCode()
        {
            if (_states == null)
                return 0;

            return _states.GetHashCode();
        }
    }
}
