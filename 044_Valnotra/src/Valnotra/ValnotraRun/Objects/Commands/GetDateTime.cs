/*
 * Parameterless request with Pno 3, the same Pno GetVersion uses.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class GetDateTime : BaseCommandCall
	{
		internal GetDateTime()
		{
		}

		override protected uint Pno { get { return 3; } }
	}
}
