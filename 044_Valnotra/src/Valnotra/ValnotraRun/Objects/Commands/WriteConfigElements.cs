/*
 * Abstract request with Pno 20; subclasses send the ElementId number as parameter 1 and a value as
 * parameter 2.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	abstract class WriteConfigElements : BaseCommandCall
	{
		internal enum ElementId
		{
			/// <summary>
			/// Numbering starts at 6 and each later member adds one, so LIFT_LOWER_FLOOR_NUM is 13.
			/// </summary>
			LOCAL_ANTIPASBACK_BEH = 6,
			LOCAL_ANTIPASSBACK_REUSE_ID_TIME,
			GLOBAL_ANTIPASSBACK_ENABLE,
			GLOBAL_ANTIPASSBACK_TIMESTAMP,
			GLOBAL_ANTIPASSBACK_CONN_TIMEOUT,
			GLOBAL_ANTIPASSBACK_CALL_TIMEOUT,
			LIFT_FLOORS_NUM,
			LIFT_LOWER_FLOOR_NUM
		};
		protected ElementId _elementId;
		internal WriteConfigElements(ElementId elementId)
		{
			_elementId = elementId;
		}

		protected override uint Pno { get { return 20; } }
	}
}
