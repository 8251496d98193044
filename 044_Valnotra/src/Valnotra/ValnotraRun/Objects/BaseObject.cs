using ITV.Misc;
using SharpHandlers;

namespace Valnotra.ValnotraRun.Objects
{
	// The base of the driver's objects (Floor): keeps the object's parameters and the event sender.
	internal abstract class BaseObject
	{
		protected BaseObject(Msg parameters, IMessageSender eventSender)
		{
			Parameters = parameters;
			EventSender = eventSender;
		}

		internal Msg Parameters { get; private set; }
		internal IMessageSender EventSender { get; private set; }
	}
}
