/*
 * Mutable record of a device's current condition, held by each tree node through State.
 */
using System;

namespace JalmeMex.run.Utils
{
	internal class DeviceState
	{
		public DeviceState()
		{
		}

		#region Properties
		internal string Name { get; set; }
		internal string Type { get; set; }
		internal bool Alarm { get; set; }
		internal bool Connected { get; set; }
		internal ApStatus Status { get; set; }
		#endregion
	}
}
