/*
 * Request with Pno 173 that encodes resourceClass and param1 to param3 as parameters 1 to 4. The
 * two additional-info values are only stored and exposed through properties; GetApdu does not
 * write them.
 */
using System;

namespace Valnotra.ValnotraRun.Objects.Commands
{
	class ReadSystemProperties : BaseCommandCall
	{
		private readonly uint _resourceClass;
		private readonly uint _param1;
		private readonly uint _param2;
		private readonly uint _param3;
		private readonly uint _additionalInfo2;
		private readonly String _additionalInfo1;

		/// <summary>
		/// additionalInfo1 defaults to an empty string and additionalInfo2 to 0 when callers leave
		/// them out.
		/// </summary>
		internal ReadSystemProperties(uint resourceClass, uint param1, uint param2, uint param3, String additionalInfo1 = "", uint additionalInfo2 = 0)
		{
			_resourceClass = resourceClass;
			_param1 = param1;
			_param2 = param2;
			_param3 = param3;
			_additionalInfo1 = additionalInfo1;
			_additionalInfo2 = additionalInfo2;
		}

		override protected uint Pno { get { return 173; } }
		internal uint ResourseClass { get { return _resourceClass; } }
		internal uint Param1 { get { return _param1; } }
		internal uint Param2 { get { return _param2; } }
		internal uint Param3 { get { return _param3; } }
		internal String AdditionalInfo1 { get { return _additionalInfo1; } }
		internal uint AdditionalInfo2 { get { return _additionalInfo2; } }

		/// <summary>
		/// Parameter numbers follow constructor order, so swapping the param arguments changes what
		/// is sent.
		/// </summary>
		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, _resourceClass);
			ret.param.AddUint(2, _param1);
			ret.param.AddUint(3, _param2);
			ret.param.AddUint(4, _param3);

			return ret;
		}
	}
}
