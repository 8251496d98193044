/*
 * Request with Pno 111 sending the id as parameter 1; the id field is internal, so other code can
 * read it back.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class ReadSharedRules : BaseCommandCall
	{
		internal readonly uint _id;

		internal ReadSharedRules(uint id)
		{
			_id = id;
		}

		override protected uint Pno { get { return 111; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, _id);

			return ret;
		}
	}
}
