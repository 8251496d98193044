/*
 * Request with Pno 5 that sends the holiday index under parameter 10, not under parameter 1.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class ReadHoliday : BaseCommandCall
	{
		readonly uint _index;

		internal ReadHoliday(uint index)
		{
			_index = index;
		}

		override protected uint Pno { get { return 5; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(10, _index);

			return ret;
		}
	}
}
