/*
 * Shape of a hardware state reply: a HardwareStat object whose ReaderMode string is read into
 * JHardwareStat.
 */
using Newtonsoft.Json;

namespace QuadeDor
{
	/// <summary>Информация о состоянии турникета</summary>
	internal class JControlState
	{
		[JsonProperty( PropertyName = "HardwareStat" )]
		internal JHardwareStat HardwareStat { get; set; }

		internal class JHardwareStat
		{
			/// <summary>Состояние</summary>
			[JsonProperty( "ReaderMode", Required = Required.Default )]
			internal string ReaderMode { get; private set; }
		}
	}
}
