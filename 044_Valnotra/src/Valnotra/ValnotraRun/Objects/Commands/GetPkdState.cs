/*
 * Request with Pno 31 carrying one location as parameter 1; SetPkdState uses Pno 30 with the
 * location in the same slot.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class GetPkdState : BaseCommandCall
	{
		readonly uint _acpLocation;

		internal GetPkdState(uint acpLocation)
		{
			_acpLocation = acpLocation;
		}

		override protected uint Pno { get { return 31; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, _acpLocation);

			return ret;
		}
	}
}
