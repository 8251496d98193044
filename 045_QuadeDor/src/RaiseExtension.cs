/*
 * Invokes an event delegate only when it has subscribers, so raising an unhandled event does
 * nothing instead of throwing NullReferenceException.
 */
namespace QuadeDor
{
    using System;
    internal static class RaiseExtension
    {
        internal static void Raise(this EventHandler handler, object sender)
        {
            if (handler != null)
                handler(sender, EventArgs.Empty);
        }

        internal static void Raise<T>(this EventHandler<T> handler, object sender, T args) where T : EventArgs
        {
            if (handler != null)
                handler(sender, args);
        }
    }
}
