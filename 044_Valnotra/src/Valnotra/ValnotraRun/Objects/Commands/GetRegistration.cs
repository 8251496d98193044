/*
 * Request with Pno 50 whose two parameters are optional: a null count leaves its slot out (1 for
 * getCount, 2 for ackCount), so passing both as null sends a bare request.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class GetRegistration : BaseCommandCall
	{
		readonly uint? _getCount;
		readonly uint? _ackCount;

		internal GetRegistration(uint? getCount, uint? ackCount)
		{
			_getCount = getCount;
			_ackCount = ackCount;
		}

		override protected uint Pno { get { return 50; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			if (_getCount.HasValue) ret.param.AddUint(1, _getCount.Value);
			if (_ackCount.HasValue) ret.param.AddUint(2, _ackCount.Value);

			return ret;
		}
	}
}
