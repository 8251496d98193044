/*
 * Request with Pno 112 sending the id as parameter 1, the slot ReadSharedRules (111) and
 * WriteSharedRules (110) also use.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class DeleteSharedRules : BaseCommandCall
	{
		readonly uint _id;

		internal DeleteSharedRules(uint id)
		{
			_id = id;
		}

		override protected uint Pno { get { return 112; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, _id);

			return ret;
		}
	}
}
