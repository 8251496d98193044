/*
 * Parameterless request with Pno 3; replies still match by Mid.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class GetVersion : BaseCommandCall
	{
		internal GetVersion()
		{
		}

		override protected uint Pno { get { return 3; } }
	}
}
