/*
 * Request with Pno 20, the Pno WriteConfigElements uses, sending two caller-supplied uints as
 * parameters 1 and 2 without an ElementId.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class WriteLiftConfig : BaseCommandCall
	{
		readonly uint _param1;
		readonly uint _param2;

		internal WriteLiftConfig(uint param1, uint param2)
		{
			_param1 = param1;
			_param2 = param2;
		}

		protected override uint Pno { get { return 20; } }

		internal override UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, _param1);
			ret.param.AddUint(2, _param2);

			return ret;
		}
	}
}
