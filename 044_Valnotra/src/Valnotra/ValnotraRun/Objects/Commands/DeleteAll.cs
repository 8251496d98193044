/*
 * Request with Pno 10 that sends one StructId as parameter 1; Convert.ToUInt32 turns the enum into
 * its number, so Regs goes out as 4.
 */
using System;

namespace Valnotra.ValnotraRun.Objects.Commands
{
	class DeleteAll : BaseCommandCall
	{
		internal enum StructId { Holidays = 1, Regs = 4, IdentifierAndSharedRules = 5 };

		readonly StructId _structId;

		internal DeleteAll(StructId structId)
		{
			_structId = structId;
		}

		override protected uint Pno { get { return 10; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, Convert.ToUInt32(_structId));

			return ret;
		}
	}
}
