/*
 * Config write sending the ElementId number as parameter 1 and an unsigned value as parameter 2
 * via AddUint.
 */
namespace Valnotra.ValnotraRun.Objects.Commands
{
	class WriteUintConfigElements : WriteConfigElements
	{
		uint _elementValue;

		internal WriteUintConfigElements(ElementId elementId, uint elementValue)
			: base(elementId)
		{
			_elementValue = elementValue;
		}

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, (uint)_elementId);
			ret.param.AddUint(2, _elementValue);

			return ret;
		}
	}
}
