/*
 * Keypass controller with no device parameters or I/O events: the update map, the parameter list
 * and the event list are all returned empty, and setIoEvents leaves paramList untouched.
 */
using static TorlaRel.DeviceSDK;
using ITV.Misc;
using static TorlaRel.UniPassProParams;
using System.Collections.Generic;

namespace QuadeDor
{
	/// <summary>
	/// Контроллер BioStation
	/// </summary>
	class Keypass : Controller
	{
		public Keypass(Msg prms)
			: base(prms)
		{
	  
		}

		internal override Dictionary<string, object> GetUpdateParamsDictionaryNative(List<DSDK_SYS_PARAMETER> sysParams)
		{
			return new Dictionary<string, object>();
		}

		private static DSDK_SYS_PARAMETER GetSysParameterByID(List<DSDK_SYS_PARAMETER> sysParams,
			SystemParametersKeys id)
		{
			return sysParams.Find(
				delegate(DSDK_SYS_PARAMETER x)
				{
					return x.id == (uint)id;
				});
		}

		/// <summary>
		/// Returns an empty list rather than null, so no "config unchanged" message is sent for
		/// this model.
		/// </summary>
		protected override List<DSDK_SYS_PARAMETER> getCfgNative(List<DSDK_SYS_PARAMETER> currentParams)
		{
			return new List<DSDK_SYS_PARAMETER>();
		}

		protected override List<DSDK_IO_EVENT> getIoEventNative()
		{
			return new List<DSDK_IO_EVENT>();
		}

		protected override void setIoEvents(List<DSDK_IO_EVENT> ioEventList, ref Dictionary<string, object> paramList)
		{
		}

	}
}
