/*
 * Request with Pno 102 whose only parameter, number 1, is the identifier encoded as a record by
 * identifier_t.ToUslRecord.
 */
using Valnotra.ValnotraRun.Objects.ProtocolDataTypes;

namespace Valnotra.ValnotraRun.Objects.Commands
{
	class DeleteIdentifierRules : BaseCommandCall
	{
		identifier_t _id;

		internal DeleteIdentifierRules(identifier_t id)
		{
			_id = id;
		}

		override protected uint Pno { get { return 102; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.Add(1, _id.ToUslRecord());

			return ret;
		}
	}
}
