/*
 * Carries a state value and an optional description to StateEvent<T> handlers. The Raise
 * extensions invoke a handler only when it is non-null.
 */
using System;
using System.Collections.Concurrent;

namespace QuadeDor
{
    internal class StateEventArgs<T> : EventArgs
    {
        internal T State { get; set; }
        internal string Description { get; set; }

        internal StateEventArgs(T state, string description)
        {
            State = state;
            Description = description;
        }
    }

    internal static class StateEventExt
    {
        /// <summary>
        /// Builds the event arguments from state and description, where description defaults to
        /// null.
        /// </summary>
        internal static void Raise<T>(this StateEvent<T> handler, object sender, T state,
            string description = null)
        {
            if (handler != null)
            {
                handler(sender, new StateEventArgs<T>(state, description));
            }
        }

        /// <summary>
        /// Passes a ready-made args object through unchanged.
        /// </summary>
        internal static void Raise<T>(this StateEvent<T> handler, object sender,
            StateEventArgs<T> args)
        {
            if (handler != null)
            {
                handler(sender, args);
            }
        }
    }
}
