/*
 * Base for replies: subclass APDUs carry trt 2, as ParseAnswer expects.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	abstract class BaseCommandRet : BaseCommand
	{
		override protected uint Trt { get { return 2; } }
	}
}
