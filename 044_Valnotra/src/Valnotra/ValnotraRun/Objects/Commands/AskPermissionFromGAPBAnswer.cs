/*
 * Reply (trt 2, Pno 80) carrying one value: the CanPassResult, cast to uint and stored as
 * parameter 1 of the APDU.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class AskPermissionFromGAPBAnswer : BaseCommandRet
	{
		readonly CanPassResult _canPassResult;

		internal AskPermissionFromGAPBAnswer(CanPassResult canPassResult)
		{
			_canPassResult = canPassResult;
		}

		override protected uint Pno { get { return 80; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, (uint)_canPassResult);

			return ret;
		}
	}
}
