/*
 * Only carries a Msg in Event; reading Pno throws, so GetApdu and ToString also throw.
 */
using System;

namespace Valnotra.ValnotraRun.Objects.Commands
{
	class SendEventToIntellect : BaseCommandCall
	{
		internal SendEventToIntellect(ITV.Misc.Msg msg)
		{
			Event = msg;
		}

		override protected uint Pno
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		internal ITV.Misc.Msg Event { get; private set; }
	}
}
