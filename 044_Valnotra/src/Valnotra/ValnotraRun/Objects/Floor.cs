/*
 * Adds nothing to BaseObject; the constructor forwards both arguments unchanged.
 */
using ITV.Misc;
using SharpHandlers;

namespace Valnotra.ValnotraRun.Objects
{
	internal class Floor : BaseObject
	{
		internal Floor(Msg parameters, IMessageSender eventSender)
			: base(parameters, eventSender)
		{
		}
	}
}
