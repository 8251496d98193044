/*
 * Shape of a state reply holding one hardware entry under HardwaresStat.Hardware, typed as
 * JStateList.JHardware.
 */
using Newtonsoft.Json;

namespace QuadeDor
{
	/// <summary>Информация о подключённых устройствах</summary>
	internal class JState
	{
		[JsonProperty( PropertyName = "HardwaresStat" )]
		internal JHardwaresStat HardwaresStats { get; set; }

		[JsonObject( "Hardware" )]
		internal class JHardwaresStat
		{
			[JsonProperty( "Hardware" )]
			internal JStateList.JHardware Hardware { get; private set; }
		}
	}
}
