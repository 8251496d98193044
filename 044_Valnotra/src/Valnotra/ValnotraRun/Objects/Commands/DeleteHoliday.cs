/*
 * Request with Pno 6 that sends year, month and day as parameters 1 to 3, the same layout
 * WriteHoliday uses under Pno 4; the values are not checked.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class DeleteHoliday : BaseCommandCall
	{
		readonly uint _year;
		readonly uint _month;
		readonly uint _day;

		internal DeleteHoliday(uint year, uint month, uint day)
		{
			_year = year;
			_month = month;
			_day = day;
		}

		override protected uint Pno { get { return 6; } }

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
