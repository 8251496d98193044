/*
 * Holds six change flags, one per status area, set once in the constructor from a comparison of
 * two work-status snapshots, so a caller can see which parts of a device status differ.
 */
using System;

namespace DorderixSDKWrapper
{
	internal class CompareStatus
	{
		internal Boolean MiscChanged { get; private set; }
		internal Boolean SensorsChanged { get; private set; }
		internal Boolean DoorsChanged { get; private set; }
		internal Boolean ReadersChanged { get; private set; }
		internal Boolean InputsChanged { get; private set; }
		internal Boolean OutputsChanged { get; private set; }
		/// <summary>
		/// True when at least one area differs; all six false means the two snapshots matched.
		/// </summary>
		internal Boolean Any { get { return MiscChanged || SensorsChanged || DoorsChanged || ReadersChanged || InputsChanged || OutputsChanged; } }

		internal CompareStatus(Boolean miscChanged, Boolean sensorsChanged, Boolean doorsChanged, Boolean readersChanged, Boolean inputsChanged, Boolean outputsChanged)
		{
			MiscChanged = miscChanged;
			SensorsChanged = sensorsChanged;
			DoorsChanged = doorsChanged;
			ReadersChanged = readersChanged;
			InputsChanged = inputsChanged;
			OutputsChanged = outputsChanged;
		}
	}
}
