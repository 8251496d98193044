/*
 * Request with Pno 101 whose parameter 1 is the identifier record, the same encoding
 * DeleteIdentifierRules sends under Pno 102.
 */
using Valnotra.ValnotraRun.Objects.ProtocolDataTypes;

namespace Valnotra.ValnotraRun.Objects.Commands
{
	class ReadIdentifierRules : BaseCommandCall
	{
		identifier_t _id;

		internal ReadIdentifierRules(identifier_t id)
		{
			_id = id;
		}

		override protected uint Pno { get { return 101; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.Add(1, _id.ToUslRecord());

			return ret;
		}
	}
}
