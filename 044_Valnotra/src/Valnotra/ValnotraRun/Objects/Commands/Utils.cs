/*
 * Converts between DateTime and a uint count of whole seconds since the epoch field; 90 seconds
 * past the epoch gives 90, and 3600 converts back to the epoch plus one hour.
 */
using System;

namespace Valnotra.ValnotraRun.Objects.Commands
{
	static class Utils
	{
		static readonly DateTime THE_BEGINNING_OF_THE_TIME = new DateTime(2000, 1, 1);

		internal static uint ConvertDtUtcNowToTimestamp_t()
		{
			DateTime now = DateTime.UtcNow;
			now = now.ToUniversalTime();
			return ConvertDtToTimestamp(now);
		}

		internal static DateTime ConvertTimestamp_tToDateTime(uint timestamp_t)
		{
			DateTime ret = THE_BEGINNING_OF_THE_TIME;
			ret = ret.AddSeconds(timestamp_t);

			return ret;
		}

		internal static uint ConvertDtToTimestamp(DateTime dt)
		{
			// Earlier dates clamp to 0. Convert.ToUInt32 rounds the seconds and throws
			// OverflowException past uint.MaxValue.
			if (dt < THE_BEGINNING_OF_THE_TIME) dt = THE_BEGINNING_OF_THE_TIME;
			return Convert.ToUInt32((dt - THE_BEGINNING_OF_THE_TIME).TotalSeconds);
		}
	}
}
