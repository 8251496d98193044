using System;

namespace QuadeDor
{
    /// <summary>
    /// Helpers that call an event only when it has subscribers.
    /// </summary>
    static class EventExtension
    {
        /// <summary>
        /// Безопасный вызов события
        /// </summary>
        /// <typeparam name="T">тип событие</typeparam>
        /// <param name="theEvent">событие</param>
        /// <param name="source">источник</param>
        /// <param name="args">аргументы события</param>
        /// <returns>если событие вызывалось true иначе false</returns>
        internal static bool Raise<T>(this EventHandler<T> theEvent, object source, T args) where T : EventArgs
        {
            // The delegate is a parameter copy, so the check and the call see the same subscriber
            // list.
            if (theEvent != null)
            {
                theEvent(source, args);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Безопасный вызов события
        /// </summary>
        /// <param name="theEvent">событие</param>
        /// <param name="source">источник</param>
        /// <returns>если событие вызывалось true иначе false</returns>
        internal static bool Raise(this EventHandler theEvent, object source)
        {
            if (theEvent != null)
            {
                // A new EventArgs is created for each call.
                theEvent(source, new EventArgs());
                return true;
            }
            return false;
        }
    }
}
