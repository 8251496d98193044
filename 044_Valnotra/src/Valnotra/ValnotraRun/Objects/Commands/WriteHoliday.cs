/*
 * Request with Pno 4 sending year, month and day as parameters 1 to 3, the same layout as
 * DeleteHoliday; the date is not validated.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class WriteHoliday : BaseCommandCall
	{
		uint _year;
		uint _month;
		uint _day;

		internal WriteHoliday(uint year, uint month, uint day)
		{
			_year = year;
			_month = month;
			_day = day;
		}

		override protected uint Pno { get { return 4; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, _year);
			ret.param.AddUint(2, _month);
			ret.param.AddUint(3, _day);

			return ret;
		}
	}
}
