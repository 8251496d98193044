/*
 * Base for requests: every subclass APDU is sent with trt 1.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	abstract class BaseCommandCall : BaseCommand
	{
		override protected uint Trt { get { return 1; } }
	}
}
