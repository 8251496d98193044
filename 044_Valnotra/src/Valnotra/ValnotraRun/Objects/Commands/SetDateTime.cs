/*
 * Request with Pno 2 sending the current UTC time as seconds since the Utils epoch, plus two fixed
 * signed values of 60.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class SetDateTime : BaseCommandCall
	{
		internal SetDateTime()
		{
		}

		override protected uint Pno { get { return 2; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, Utils.ConvertDtUtcNowToTimestamp_t());
			ret.param.AddInt(2, 60);
			ret.param.AddInt(3, 60);

			return ret;
		}
	}
}
