/*
 * Request with Pno 110 sending the id (1), the schedules encoded by shrules_t.ToUslRecord (2) and
 * mmode (3); ReadSharedRules and DeleteSharedRules take the id in the same slot.
 */
using Valnotra.ValnotraRun.Objects.ProtocolDataTypes;

namespace Valnotra.ValnotraRun.Objects.Commands
{
	class WriteSharedRules : BaseCommandCall
	{
		readonly uint _id;
		readonly shrules_t _shrules;
		readonly uint _mmode;

		internal WriteSharedRules(uint id, shrules_t shrules, uint mmode)
		{
			_id = id;
			_shrules = shrules;
			_mmode = mmode;
		}

		override protected uint Pno { get { return 110; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, _id);
			ret.param.Add(2, _shrules.ToUslRecord());
			ret.param.AddUint(3, _mmode);

			return ret;
		}
	}
}
