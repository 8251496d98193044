/*
 * Config write that sends the element id as parameter 1 and its value as a signed int via AddInt,
 * unlike WriteUintConfigElements.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class WriteIntConfigElements : WriteConfigElements
	{
		int _elementValue;

		internal WriteIntConfigElements(ElementId elementId, int elementValue)
			: base(elementId)
		{
			_elementValue = elementValue;
		}

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, (uint)_elementId);
			ret.param.AddInt(2, _elementValue);

			return ret;
		}
	}
}
