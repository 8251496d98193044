/*
 * Request with Pno 121 sending the zone number as parameter 1; WriteAcZone writes zones under Pno
 * 120.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class ReadAcZone : BaseCommandCall
	{
		readonly uint _zone;

		internal ReadAcZone(uint zone)
		{
			_zone = zone;
		}

		override protected uint Pno { get { return 121; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, _zone);

			return ret;
		}
	}
}
