/*
 * Invokes an event handler synchronously when it has subscribers, returning false instead of
 * calling it when the handler is null.
 */
using System;

namespace QuadeDor
{
	static class EventExtension
	{
		internal static bool Raise<T>(this EventHandler<T> theEvent, object source, T args) where T : EventArgs
		{
			if (theEvent == null)
				return false;
			theEvent(source, args);
			return true;
		}

		internal static bool Raise(this EventHandler theEvent, object source)
		{
			if (theEvent == null)
				return false;
			theEvent(source, new EventArgs());
			return true;
		}
	}

}
